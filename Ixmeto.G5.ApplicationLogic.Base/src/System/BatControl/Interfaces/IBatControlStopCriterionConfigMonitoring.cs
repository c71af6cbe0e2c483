/*
 * Declares ValueItem getters named after the IBatControlStopCriterionConfig members. Each takes an
 * IoItemUpdateFrequencyT and an optional caller ID that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlStopCriterionConfigMonitoring
    {
        ValueItem GetFirstStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetNextStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// There are separate items for new OR and new AND criteria, matching the two creation
        /// setters in the config interface.
        /// </summary>
        ValueItem GetNewOrStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetNewAndStopCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetStopCriterionCompareCriterionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetStopCriterionCompareOperatorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetStopCriterionCompareValue_ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// The logic group number has no setter in IBatControlStopCriterionConfig, so this item is
        /// named after a getter only.
        /// </summary>
        ValueItem GetStopCriterionLogicGroupNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
