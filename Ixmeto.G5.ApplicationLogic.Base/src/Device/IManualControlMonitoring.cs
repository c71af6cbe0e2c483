using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /*
     * Manual control can be used to control DIOs individually.
     */
    public interface IManualControlMonitoring
    {
        /*
         * Calibration has to be enabled in order to control one or more analog inputs.
         */
        ValueItem GetAnalogOutputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Returns the normalized analog input voltage (0.0=0%, 1.0=100%)
         */
        ValueItem GetAnalogOutputValueItem(AnalogOutput analogOutput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Calibration has to be enabled in order to control one or more analog inputs.
         */
        ValueItem GetAnalogInputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * The normalized analog input voltage (0.0=0%, 1.0=100%) can be set.
         */
        ValueItem GetAnalogInputValueItem(AnalogInput analogInput, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * The DIO control can be enabled/disabled for each output manually.
         */
        ValueItem GetDigitalOutputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Mirrors the disable request for outputs; it is kept separate from the enable item so
        /// each can be watched on its own.
        /// </summary>
        ValueItem GetDigitalOutputsControlDisableValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * The DIO control can be set/cleared for each output manually.
         */
        ValueItem GetDigitalOutputsSetValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Mirrors the clear request for outputs, kept separate from the set item.
        /// </summary>
        ValueItem GetDigitalOutputsClearValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        
        /// <summary>
        /// Input counterpart of the output control enable item.
        /// </summary>
        ValueItem GetDigitalInputsControlEnableValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        
        /// <summary>
        /// Input counterpart of the output control disable item.
        /// </summary>
        ValueItem GetDigitalInputsControlDisableValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        
        /// <summary>
        /// Input counterpart of the output set item.
        /// </summary>
        ValueItem GetDigitalInputsSetValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
  
        /// <summary>
        /// Input counterpart of the output clear item.
        /// </summary>
        ValueItem GetDigitalInputsClearValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Fan control general
         */

        /*
         * Enable/disable fan control, After enable the fans can be controlled with
         * the interface IFanFixSpeed
         */
        ValueItem GetFanControlEnableValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Fan speed of the fans at the given mount position
         */
        ValueItem GetFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get/Set normalized pull strength for water valve (0..1). The pull strength is limited to the most significant
         * bits of the normalized analog speed value by the following values (Pull strength = speed & value).
            PullStrength0_2Bits = 0x0000, ///< Limits the pull strength to 0x0000
            PullStrength1_2Bits = 0x4000, ///< Limits the pull strength to 0x4000
            PullStrength2_2Bits = 0x8000, ///< Limits the pull strength to 0x8000
            PullStrength3_2Bits = 0xC000, ///< Limits the pull strength to 0xC000
         * See ObjectDirectory_VC.chm, AOut (0x2603), Bitpattern 1.
         */
        ValueItem GetWaterValveSelectValueItem(IoItemUpdateFrequencyT updateFrequency,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
