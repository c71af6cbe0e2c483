using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /*
     * Manual control can be used to control DIOs individually.
     */
    public interface IManualControl
    {
        /*
         * Calibration has to be enabled in order to control one or more analog inputs.
         */
        bool EnableAnalogInputControl(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Disabling ends manual control of every analog input at once; the enable call has no
        /// per-input selection.
        /// </summary>
        bool DisableAnalogInputControl(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Reports the shared switch that gates every SetNormalizedVoltage call for analog inputs.
        /// </summary>
        bool IsAnalogInputControlEnabled(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Returns the normalized analog input voltage (0.0=0%, 1.0=100%)
         */
        float GetNormalizedVoltage(AnalogInput analogInput, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Calibration (AnalogInputControl) has to be enabled
         * The normalized analog input voltage (0.0=0%, 1.0=100%) can be set.
         */
        bool SetNormalizedVoltage(AnalogInput analogInput, float value,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Calibration has to be enabled in order to control one or more analog outputs.
         */
        bool EnableAnalogOutputControl(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Disabling ends manual control of every analog output at once; the enable call has no
        /// per-output selection.
        /// </summary>
        bool DisableAnalogOutputControl(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Reports the shared switch that gates every SetNormalizedVoltage call for analog outputs.
        /// </summary>
        bool IsAnalogOutputControlEnabled(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Returns the normalized analog input voltage (0.0=0%, 1.0=100%)
         */
        float GetNormalizedVoltage(AnalogOutput analogOutput, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Calibration (AnalogOutputControl) has to be enabled
         * The normalized analog input voltage (0.0=0%, 1.0=100%) can be set.
         */
        bool SetNormalizedVoltage(AnalogOutput analogOutput, float value, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * The DIO control must be enabled for each input that should be set or cleared manually.
         */
        bool EnableDigitalInputControl(DigitalInputMask inputs,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Only the bits set in the mask are released; other inputs keep their control state.
        /// </summary>
        bool DisableDigitalInputControl(DigitalInputMask inputs,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * The DIO control must be enabled for each input that should be set or cleared manually.
         */
        bool SetDigitalInput(DigitalInputMask inputs, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Clearing acts only on inputs in the mask whose control is already enabled.
        /// </summary>
        bool ClearDigitalInput(DigitalInputMask inputs, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Bits set here mark the inputs currently under manual control.
        /// </summary>
        DigitalInputMask GetDigitalInputControlMask(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// The forced or actual level of each input, one bit per input, in the same layout as the
        /// control mask.
        /// </summary>
        DigitalInputMask GetDigitalInputStateMask(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * The DIO control must be enabled for each output that should be set or cleared manually.
         */
        bool EnableDigitalOutputControl(DigitalOutputMask outputs, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Only the bits set in the mask are released; other outputs keep their control state.
        /// </summary>
        bool DisableDigitalOutputControl(DigitalOutputMask outputs, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * The DIO control must be enabled for each output that should be set or cleared manually.
         */
        bool SetDigitalOutput(DigitalOutputMask outputs, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Clearing acts only on outputs in the mask whose control is already enabled.
        /// </summary>
        bool ClearDigitalOutput(DigitalOutputMask outputs, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Bits set here mark the outputs currently under manual control.
        /// </summary>
        DigitalOutputMask GetDigitalOutputControlMask(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// The commanded level of each output, one bit per output; compare with IOutputPinState for
        /// the pin level.
        /// </summary>
        DigitalOutputMask GetDigitalOutputStateMask(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Fan control general
         */

        /*
         * Enable/disable fan control, After enable the fans can be controlled with
         * the interface IFanFixSpeed
         */
        bool EnableFanControl(FanMountType fanMountType, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Control is switched per mount position, so disabling one position leaves the others as
        /// they are.
        /// </summary>
        bool DisableFanControl(FanMountType fanMountType, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Tells whether the fans at this mount position may be driven by a fixed speed.
        /// </summary>
        bool IsFanControlEnabled(FanMountType fanMountType, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get/Set normalized pull strength for water valve (0..1). The pull strength is limited to the most significant
         * bits of the normalized analog speed value by the following values (Pull strength = speed & value).
            PullStrength0_2Bits = 0x0000, ///< Limits the pull strength to 0x0000
            PullStrength1_2Bits = 0x4000, ///< Limits the pull strength to 0x4000
            PullStrength2_2Bits = 0x8000, ///< Limits the pull strength to 0x8000
            PullStrength3_2Bits = 0xC000, ///< Limits the pull strength to 0xC000
         * See ObjectDirectory_VC.chm, AOut (0x2603), Bitpattern 1.
         */
        WaterValvePullStrength GetWaterValveSelection(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Strength0 to Strength3 map to the masks 0x0000, 0x4000, 0x8000 and 0xC000, so only the
        /// top two bits of the speed pass; for example a speed of 0xFFFF with Strength2 gives
        /// 0x8000.
        /// </summary>
        bool SetWaterValveSelection(WaterValvePullStrength pullStrength, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
