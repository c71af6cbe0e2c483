using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Contains generated monitoring functions. Will not be used directly.
    /// </summary>
    public interface IHighCapacityMonitoring
    {
        /// <summary>
        /// Get HC Mode enable  << HCMODE [BOOLEAN] >>
        /// </summary>
        ValueItem GetEnableHighCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Voltage Threshold of HC  << HCOKIVU [REAL] >>
        /// </summary>
        ValueItem GetHighCapacityVoltageThresholdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get capacity or power of 5A unit  << HCA [REAL] >>
        /// </summary>
        ValueItem GetLowCapacityModuleCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get capacity or power of 25A / 50A unit.  << HCB [REAL] >>
        /// </summary>
        ValueItem GetHighCapacityModuleCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get capacity or power of this device  << HCAKT [REAL] >>
        /// </summary>
        ValueItem GetActualCapacityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get HCMODE State  << HCZST [INTEGER] >>
        /// </summary>
        ValueItem GetHighCapacityStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Switching Time-out < 🆕CMODE_SWITCH_TIMEOUT[BYTE] ... in sec
        /// </summary>
        ValueItem GetCapacityModeSwitchTimeOutValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get HC Mode relay switching time  << HCZR [INTEGER] >>
        /// </summary>
        ValueItem GetHighCapacityRelayDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get HCMODE Activation time on current threshold  << HCZS [INTEGER] >>
        /// </summary>
        ValueItem GetHighCapacityTimeThresholdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
