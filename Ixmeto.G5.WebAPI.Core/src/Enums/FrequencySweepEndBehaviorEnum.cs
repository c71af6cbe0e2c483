/*
 * Lists the four ways a frequency sweep can end. Each Description attribute carries the readable
 * text for its member.
 */
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Enums
{
    [Description("Behaviour of the function generator when the sweep is ended.")]
    public enum FrequencySweepEndBehaviorEnum
    {
        [Description("Keeps frequency at end frequency and sets frequency sweep enable to 0.")]
        Stay = 0,
        [Description("Sets frequency to start frequency and sets frequency sweep enable to 0.")]
        ReturnAndStay = 1,
        /// <summary>
        /// Repeat and Reverse keep sweeping, while Stay and ReturnAndStay stop by clearing the
        /// sweep enable.
        /// </summary>
        [Description("Continuously repeats frequency sweep.")] 
        Repeat = 2,
        [Description("Continuously repeats frequency sweep but flips start and end frequency.")]
        Reverse = 3
    }
}
