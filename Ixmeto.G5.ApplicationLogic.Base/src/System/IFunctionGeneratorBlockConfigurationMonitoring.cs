using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Contains generated monitoring functions. Will not be used directly. Affects all CoreAppType
    /// </summary>
    public interface IFunctionGeneratorBlockConfigurationMonitoring
    {
        /// <summary>
        /// Get Function Select  << FUFUN [INTEGER] >>
        /// </summary>
        ValueItem GetFunctionSelectValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Basic Waveform  << FUFRE [INTEGER] >>
        /// </summary>
        ValueItem GetBasicWaveformValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Basic Function Repeat Count << FUFREP [INTEGER] >>
        /// </summary>
        ValueItem GetBasicFunctionRepeatCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Amplitude
        /// </summary>
        ValueItem GetAmplitudeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Offset  << FUOFS [REAL] >>
        /// </summary>
        ValueItem GetOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Symmetry
        /// </summary>
        ValueItem GetSymmetryValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency
        /// </summary>
        ValueItem GetFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Enable Exponential Envelope  <<FUOBTIG [BOOLEAN] >>
        /// </summary>
        ValueItem GetEnableExponentialEnvelopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Exponential Envelope Constant Time  << FUECT [REAL] >>
        /// </summary>
        ValueItem GetEnableExponentialEnvelopeTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Enable Amplitude Rectification  << FUOBTIG [BOOLEAN] >> 
        /// </summary> 
        ValueItem GetEnableAmplitudeRectificationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Ramp Time  << FURT [INTEGER] >>
        /// </summary>
        ValueItem GetRampTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Input Filter Cut Off Frequency << FUFCUTOF [REAL] >>
        /// </summary>
        ValueItem GetInputFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Input Scale
        /// </summary>
        ValueItem GetInputScaleValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Input Function
        /// </summary>
        ValueItem GetInputFunctionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Remove All Points  << FURAP [INTEGER] >>
        /// </summary>
        ValueItem GetRemoveAllPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Add Points  << FUAP [BOOLEAN] >>
        /// </summary>
        ValueItem GetAddPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Number of Points  << FUNOP [INTEGER] >>
        /// </summary>
        ValueItem GetNumberOfPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get First Point  << FUFRP [INTEGER] >>
        /// </summary>
        ValueItem GetFirstPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Next Points  << FUNXP [INTEGER] >>
        /// </summary>
        ValueItem GetNextPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Maximum Number of Points  << FUMAXNOP [INTEGER] >>
        /// </summary>
        ValueItem GetMaximumNumberOfPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Enable Input Filter << FUFEB [BOOLEAN] >>
        /// </summary>
        ValueItem GetEnableInputFilterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get SAS Irradiance << FUSIRR [REAL] >>
        /// </summary>
        ValueItem GetSasIrradianceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get SAS Temperature << FUM0DE [INTEGER] >>
        /// </summary>
        ValueItem GetSasTemperatureValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        
        /// <summary>
        /// Get SAS Voltage MPP << FUBFA [REAL] >>
        /// </summary>
        ValueItem GetSasVoltageMppValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get SAS Current MPP << FUB [REAL] >>
        /// </summary>
        ValueItem GetSasCurrentMppValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get SAS Open Circuit Voltage << FUMKOV [REAL] >>
        /// </summary>
        ValueItem GetSasOpenCircuitVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get SAS Close Circuit Current << FUMKSK [REAL] >>
        /// </summary>
        ValueItem GetSasCloseCircuitCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Simulation Model << FUMMO [INTEGER] >>
        /// </summary>
        ValueItem GetSasSimulationModelValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Technology << FUTEC [INTEGER] >>
        /// </summary>
        ValueItem GetSasTechnologyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Technology Parameter << FUTEP [INTEGER] >>
        /// </summary>
        ValueItem GetSasTechnologyParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Technology << FUTUMPP [BOOLEAN] >>
        /// </summary>
        ValueItem GetSasMppValidationFlagValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        
        /// <summary>
        /// Get Active Ramps
        /// </summary>
        ValueItem GetActiveRampsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Actual Value of Remaining Ramp
        /// </summary>
        ValueItem GetActualRampValueValueItem(FunctionGeneratorRamp ramp, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Remaining Time of Ramp
        /// </summary>
        ValueItem GetRemainingRampTimeValueItem(FunctionGeneratorRamp ramp, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sweep Block Time in s  <<FCBT [REAL] >>
        /// </summary>
        ValueItem GetSweepBlockTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Enable Frequency Sweep  << FTOBTIG [BOOLEAN] >>
        /// </summary>
        ValueItem GetEnableFrequencySweepValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep Start Value in Hz  << FTST [REAL] >>
        /// </summary>
        ValueItem GetFrequencySweepStartValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep End Value in Hz << FTET [REAL] >>
        /// </summary>
        ValueItem GetFrequencySweepEndValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep Time in s  << FTT [REAL] >>
        /// </summary>
        ValueItem GetFrequencySweepTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Number of Frequency Sweep Points << FTA [INTEGER] >>
        /// </summary>
        ValueItem GetNumberOfFrequencySweepPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep Point Dwell Time in s  << FTVT [REAL] >>
        /// </summary>
        ValueItem GetFrequencySweepPointDwellTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep Sweep Mode << FTAT [INTEGER] >>
        /// </summary>
        ValueItem GetFrequencySweepSweepModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep End Behavior << FTABT [INTEGER] >>
        /// </summary>
        ValueItem GetFrequencySweepEndBehaviorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep Calculated Frequency << FTBVFR [REAL] >>
        /// </summary>
        ValueItem GetFrequencySweepCalculatedFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep Point Dwell Periods << FTVP [INTEGER] >>
        /// </summary>
        ValueItem GetFrequencySweepPointDwellPeriodsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Frequency Sweep Dwell Mode << FTWMODE [INTEGER] >>
        /// </summary>
        ValueItem GetFrequencySweepDwellModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Enable Peak Sweep  << FPOBTIG [BOOLEAN] >>
        /// </summary>
        ValueItem GetEnablePeakSweepValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Peak Sweep Start Value  << FPST [REAL] >>
        /// </summary>
        ValueItem GetPeakSweepStartValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Peak Sweep End Value  << FPET [REAL] >>
        /// </summary>
        ValueItem GetPeakSweepEndValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Peak Sweep Time  << FPT [REAL] >>
        /// </summary>
        ValueItem GetPeakSweepTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Number of Peak Sweep Points  << FPA [INTEGER] >>
        /// </summary>
        ValueItem GetNumberOfPeakSweepPointsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Peak Sweep Point Dwell Time  << FPVT [REAL] >>
        /// </summary>
        ValueItem GetPeakSweepPointDwellTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Peak Sweep Sweep Mode  << FPAT [INTEGER] >>
        /// </summary>
        ValueItem GetPeakSweepSweepModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Peak Sweep End Behavior  << FPABT [INTEGER] >>
        /// </summary>
        ValueItem GetPeakSweepEndBehaviorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Peak Sweep Calculated Peak  << FPVP [REAL] >>
        /// </summary>
        ValueItem GetPeakSweepCalculatedPeakValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
