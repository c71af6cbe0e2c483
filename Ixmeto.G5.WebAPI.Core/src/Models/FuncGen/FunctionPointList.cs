/*
 * Named list type for a curve of FunctionPoint entries, adding no members.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    [Description("List with function points. This can be a userdefined or Aap curve.")]
    public class FunctionPointList : List<FunctionPoint>
    {
    }
}
