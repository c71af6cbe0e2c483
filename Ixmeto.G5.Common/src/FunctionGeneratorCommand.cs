/*
 * Names the six commands a function generator accepts, numbered 0 to 5.
 */
using System;

namespace Ixmeto.G5.Common
{
    [Serializable]
    public enum FunctionGeneratorCommand
    {
        Enable = 0,
        Disable = 1,
        ManualStart = 2,
        ManualStop = 3,
        Pause = 4,
        Resume = 5
    }
}
