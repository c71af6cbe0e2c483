/*
 * Names the seven function types a function generator can run, numbered 0 to 6.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum FunctionGeneratorFunctionType
   {
      Sine = 0,
      RectifiedSine = 1,
      Rectangle = 2,
      Triangle = 3,
      UserDefined = 4,
      Aap = 5,
      SolarArraySimulation = 6
   }
}
