/*
 * Names the two G5 product variants, with fixed numeric codes 0 and 1.
 */
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Enums
{
    [Description("Behaviour of the function generator when the sweep is ended.")]
    public enum G5ProductTypeEnum
    {
        [Description("Industrial G5 device")]
        IND = 0,
        [Description("Performance G5 device")]
        Performance = 1,
    }
}
