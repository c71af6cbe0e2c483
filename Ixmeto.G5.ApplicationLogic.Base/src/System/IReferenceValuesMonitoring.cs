/*
 * Mirrors IReferenceValues as ValueItem accessors, one for each readable value and in the same
 * order. That covers the minimum, nominal and maximum items, the mode items, the slope values and
 * their enable flags, and the read-only Standard values. Each accessor takes an
 * IoItemUpdateFrequencyT and an optional callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IReferenceValuesMonitoring  {
        /// <summary>
        /// Minimum, nominal and maximum are separate ValueItems, so a consumer watching a range
        /// must request all three.
        /// </summary>
        ValueItem GetVoltageMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetVoltageMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetInternalResistanceMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetInternalResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetInternalResistanceMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This controller mode item is separate from GetStandardControllerModeValueItem further
        /// down, which carries the read-only standard mode.
        /// </summary>
        ValueItem GetControllerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Slope value items are separate from the enable items that follow the quadrant item. A
        /// consumer needs both to know a slope's value and whether its switch is on.
        /// </summary>
        ValueItem GetVoltageSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetCurrentSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetPowerSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetQuadrantModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnableVoltageSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnableCurrentSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetEnablePowerSlopeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This item carries the equipment-under-test control mode, the third enum-typed mode
        /// alongside controller and quadrant mode.
        /// </summary>
        ValueItem GetEquipmentUnderTestControlModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// Load resistance and internal conductance follow the same three-item pattern as the
        /// ranges above.
        /// </summary>
        ValueItem GetLoadResistanceMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetLoadResistanceMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetInternalConductanceMinimumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetInternalConductanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetInternalConductanceMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// These Standard items cover the five values that IReferenceValues exposes only as
        /// getters. There is no item for a standard internal resistance or conductance, because the
        /// plain interface has no such getter either.
        /// </summary>
        ValueItem GetStandardControllerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetStandardVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetStandardCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetStandardPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem GetStandardLoadResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
