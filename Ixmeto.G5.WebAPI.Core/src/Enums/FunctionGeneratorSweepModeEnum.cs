/*
 * Lists four sweep shapes: linear or exponential, each in a continuous and a stepped form.
 */
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Enums
{
    [Description("Defines how the sweep from the start to the end value is done.")]
    public enum FunctionGeneratorSweepModeEnum
    {
        Linear = 0,
        LinearStep= 1,
        Exponential = 2,
        ExponentialStep = 3,
    }
}
