/*
 * Lists how a peak sweep can end. It has the same first four options as the frequency sweep and
 * adds one more.
 */
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Enums
{
    [Description("Behaviour of the function generator when the sweep is ended.")]
    public enum PeakSweepEndBehaviorEnum
    {
        [Description("Keeps peak at end value and sets peak sweep enable to 0.")]
        Stay = 0,
        [Description("Sets peak to start value and sets peak sweep enable to 0.")]
        ReturnAndStay = 1,
        [Description("Continuously repeats peak sweep.")] 
        Repeat = 2,
        [Description("Continuously repeats peak sweep but flips start and end value.")]
        Reverse = 3,
        /// <summary>
        /// ZeroAmplitude is the only option that ends at a peak of 0 rather than at a start or end
        /// value.
        /// </summary>
        [Description("Sets peak to 0 and sets peak sweep enable to 0.")] 
        ZeroAmplitude = 4
    }
}
