/*
 * Defines the enums and interfaces for controlling and observing a buck converter stage, along
 * with fan and Dab enums. Each control interface (test, mode, parameter and manual control) pairs
 * with a Monitoring interface whose methods return a ValueItem for the same quantity at a
 * caller-given IoItemUpdateFrequencyT, while the control side reads or writes the value directly.
 * Quantities are addressed by DoublePhase, Quadrant or the enums declared here. Most members take
 * a callerId defaulting to 0, but the manual-control members and IBuckTestControl.GetState have no
 * default.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    #region Enums
    /// <summary>
    /// Members take implicit values in declaration order, so Tz is 0 and Tp is 1.
    /// </summary>
    [Serializable]
    public enum BuckModeControlParameter
    {
        Tz
        ,
        Tp
    }
    /// <summary>
    /// Selects the value that IBuckControl.GetControlParameter and SetControlParameter and
    /// IBuckControlMonitoring.GetControlParameterValueItem address. By declaration order Tn is 0,
    /// Kp 1, KaRef 2 and KaMinMax 3, so inserting a member shifts the values of all later ones.
    /// </summary>
    [Serializable]
    public enum BuckControlParameter
    {
        Tn
        ,
        Kp
        ,
        KaRef
        ,
        KaMinMax
    }
    /// <summary>
    /// Read and written through IBuckModeControl.GetControlMode and SetControlMode; Voltage is 0
    /// and Current is 1.
    /// </summary>
    [Serializable]
    public enum BuckControlMode
    {
        Voltage,
        Current
    }
    [Serializable]
    public enum Cpu //corresponds to IGBTs
    {
        Cpu1,
        Cpu2
    }
    /// <summary>
    /// The current state of the Buck test is register 0x8200.
    /// Parameter name in G4 "Mode" 
    /// </summary>
    [Serializable]
    public enum BuckTestState
    {
        /// <summary>
        /// Values run in declaration order from Off = 0 to Discharge = 4, and
        /// IBuckTestControl.GetState returns one of them.
        /// </summary>
        Off
        ,
        StartUp
        ,
        On
        ,
        Idle
        ,
        Discharge
    }
    /// <summary>
    /// A flags enum on UInt16 whose implicit values make AllOff 0 and AllOn 1; it is read and
    /// written through IBuckManualControl.GetPwmControlMode and SetPwmControlMode.
    /// </summary>
    [Serializable]
    [Flags]
    /// <summary>
    /// Signals to register 0x8005
    /// Some flag may be combined.
    /// </summary>
    public enum BuckPwmControlMode : global::System.UInt16
    {
        AllOff,
        AllOn
    }
    /// <summary>
    /// Eight values from 0 to 7, which IBuckModeControl.SetActiveController selects: voltage
    /// maximum, reference and minimum are 0 to 2, the current controllers are 3 to 5, and power
    /// maximum and minimum are 6 and 7, with no power reference entry.
    /// </summary>
    [Serializable]
    public enum BuckControllerType
    {
        VoltageControlMaximum,
        VoltageControlReference,
        VoltageControlMinimum,
        CurrentControlMaximum,
        CurrentControlReference,
        CurrentControlMinimum,
        PowerControlMaximum,
        PowerControlMinimum,
    }
    #endregion
    #region Interfaces

    /// <summary>
    /// Adds simulation values per DoublePhase and for DcLoadM to module test control. GetState has
    /// no default callerId, so every caller must pass one.
    /// </summary>
    public interface IBuckTestControl : IModuleTestControl
    {
        float GetPhaseSimulationValue(DoublePhase phase, byte callerId = 0);
        bool SetPhaseSimulationValue(DoublePhase phase, float value, byte callerId = 0);
        float GetDcLoadMSimulationValue(byte callerId = 0);
        bool SetDcLoadMSimulationValue(float value, byte callerId = 0);
        BuckTestState GetState(byte callerId);
    }

    /// <summary>
    /// ValueItem form of the test-control values: the simulation value per phase, the DcLoadM
    /// simulation value and the test state.
    /// </summary>
    public interface IBuckTestControlMonitoring : IModuleTestControlMonitoring
    {
        ValueItem GetPhaseSimulationValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMSimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }

    /// <summary>
    /// Getter and setter pairs for the mode settings: control mode, valley comparator, filter
    /// window and threshold, control value, ramp decrement, active controller, filter parameter,
    /// buck induction and maximum voltage unbalance.
    /// </summary>
    public interface IBuckModeControl
    {
        BuckControlMode GetControlMode(byte callerId = 0);
        bool SetControlMode(BuckControlMode buckControlMode, byte callerId = 0);
        float GetValleyComparator(byte callerId = 0);
        bool SetValleyComparator(float value, byte callerId = 0);
        /// <summary>
        /// Despite its name, this returns the width as a UInt16; the ValueItem form is
        /// IBuckModeControlMonitoring.GetFilterWindowWidthValueItem.
        /// </summary>
        global::System.UInt16 GetFilterWindowWidthValueItem(byte callerId = 0);
        bool SetFilterWindowWidthValueItem(global::System.UInt16 value, byte callerId = 0);
        global::System.UInt16 GetFilterThreshold(byte callerId = 0);
        bool SetFilterThreshold(global::System.UInt16 value, byte callerId = 0);
        float GetControlValue(byte callerId = 0);
        bool SetControlValue(float value, byte callerId = 0);
        float GetRampDecrement(byte callerId = 0);
        bool SetRampDecrement(float value, byte callerId = 0);
        BuckControllerType GetActiveController(byte callerId = 0);
        bool SetActiveController(BuckControllerType value, byte callerId = 0);
        float GetFilterParameter(byte callerId = 0);
        bool SetFilterParameter(float value, byte callerId = 0);
        /// <summary>
        /// Power limitation is switched separately for each Quadrant, with an enable, disable and
        /// query call taking that quadrant.
        /// </summary>
        bool EnablePowerLimitation(Quadrant quadrant, byte callerId = 0);
        bool DisablePowerLimitation(Quadrant quadrant, byte callerId = 0);
        bool IsPowerLimitationEnabled(Quadrant quadrant, byte callerId = 0);
        float GetBuckInduction(byte callerId = 0);
        bool SetBuckInduction(float value, byte callerId = 0);
        float GetMaximumVoltageUnbalance(byte callerId = 0);
        bool SetMaximumVoltageUnbalance(float value, byte callerId = 0);
    }

    /// <summary>
    /// One ValueItem per IBuckModeControl quantity; the power limitation item also takes the
    /// Quadrant it reports.
    /// </summary>
    public interface IBuckModeControlMonitoring
    {
        ValueItem GetControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetValleyComparatorValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFilterWindowWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFilterThresholdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetControlValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetRampDecrementValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetActiveControllerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFilterParameterValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerLimitationEnableValueItem(Quadrant quadrant, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetBuckInductionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetMaximumVoltageUnbalanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }

    /// <summary>
    /// Addresses every tuning value through a single getter and setter keyed by
    /// BuckControlParameter, not through one method per parameter.
    /// </summary>
    public interface IBuckControl : IModuleControl
    {
        float GetControlParameter(BuckControlParameter parameter, byte callerId = 0);
        bool SetControlParameter(BuckControlParameter parameter, float value, byte callerId = 0);
    }

    public interface IBuckControlMonitoring : IModuleControlMonitoring
    {
        ValueItem GetControlParameterValueItem(BuckControlParameter parameter, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }

    /// <summary>
    /// Actual measured values: the current per DoublePhase and the DC load voltage.
    /// </summary>
    public interface IBuckActualValuesMonitoring
    {
        ValueItem GetCurrentValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }

    /// <summary>
    /// For the current of each DoublePhase and for the DcLoadM voltage it gives offset, gain, raw
    /// and filtered output items; the comparator has only offset and gain, and there is a single
    /// filter bandwidth item that takes no phase.
    /// </summary>
    public interface IBuckAdjustmentMonitoring
    {
        ValueItem GetCurrentOffsetValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentGainValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentRawValueValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentFilteredOutputValueValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetDcLoadMVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetComparatorOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetComparatorGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
    /// <summary>
    /// Fan1 to Fan5 have the implicit values 0 to 4.
    /// </summary>
    [Serializable]
    public enum Fan
    {
        Fan1, //front power fan
        Fan2, //front power fan
        Fan3, //rear power fan
        Fan4, //rear power fan
        Fan5 //dab fan
    }
    /// <summary>
    /// Each PWM output has its own bit, so AllOn (0b1111, which is 15) equals all four ORed
    /// together. For example, PwmPrimaryPhaseA | PwmSecondaryPhaseA is 0b0101, which is 5.
    /// PwmSecondaryPhaseB is written 0b01000, which is 8, the fourth bit.
    /// </summary>
    [Serializable]
    [Flags]
    public enum DabControlMode : global::System.UInt16
    {
        AllOff = 0b000,
        PwmPrimaryPhaseA = 0b0001,
        PwmPrimaryPhaseB = 0b0010,
        PwmSecondaryPhaseA = 0b0100,
        PwmSecondaryPhaseB = 0b01000,
        AllOn = 0b1111
    }
    /// <summary>
    /// The current state of the Dab test is register 0x8600.
    /// Parameter name in G4 "Mode" 
    /// </summary>
    [Serializable]
    public enum DabTestState
    {
        /// <summary>
        /// Same five states in the same order as BuckTestState, so the two enums share the values 0
        /// to 4 member by member.
        /// </summary>
        Off
        ,
        StartUp
        ,
        On
        ,
        Idle
        ,
        Discharge
    }
    /// <summary>
    /// Direct control of the PWM mode, duty cycle, phase shift, comparator ramp reference maximum
    /// and comparator output, with UInt16 raw values. No member has a default callerId.
    /// </summary>
    public interface IBuckManualControl : IModuleManualControl
    {
        BuckPwmControlMode GetPwmControlMode(byte callerId);
        bool SetPwmControlMode(BuckPwmControlMode buckControlMode, byte callerId);
        global::System.UInt16 GetDutyCycle(byte callerId);
        bool SetDutyCycle(global::System.UInt16 value, byte callerId);

        global::System.UInt16 GetPhaseShift(byte callerId);

        bool SetPhaseShift(global::System.UInt16 value, byte callerId);

        global::System.UInt16 GetComparatorRampReferenceMaximum(byte callerId);

        bool SetComparatorRampReferenceMaximum(global::System.UInt16 value, byte callerId);

        bool EnableComparatorOutput(byte callerId);

        bool DisableComparatorOutput(byte callerId);

        bool IsComparatorOutputEnabled(byte callerId);
    }

    /// <summary>
    /// One ValueItem for each manual setting; the comparator output item covers the state that
    /// EnableComparatorOutput and DisableComparatorOutput switch.
    /// </summary>
    public interface IBuckManualControlMonitoring : IModuleManualControlMonitoring
    {
        ValueItem GetPwmControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetDutyCycleValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetPhaseShiftValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetComparatorRampReferenceMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        ValueItem GetEnableComparatorOutputValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
    #endregion
}
