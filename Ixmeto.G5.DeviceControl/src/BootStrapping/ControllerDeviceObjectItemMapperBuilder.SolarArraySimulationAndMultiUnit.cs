/*
 * Registers fixed mapping templates for solar array simulation, integrator, multi-unit system,
 * converter board module and multi-unit device objects. Each method creates DeviceObjectItemMapper
 * entries and appends them to the shared TemplateList in the order written. Every entry pairs a
 * function group and a function object with a numeric group index and a sub-index. The query and
 * non-query multi-unit system groups share one parameterized helper that emits sub-indices 1 to 6,
 * and the query variant then appends a seventh. These methods keep no state besides TemplateList
 * and do not check it for entries already present.
 */
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.DeviceControl.BootStrapping {
    /// <summary>
    /// Responsible for the instantiation and registration of the backend specific
    /// <see cref="DeviceObjectItemMapper"/> during the bootstrapping phase.
    /// </summary>
    public partial class ControllerDeviceObjectItemMapperBuilder {

        /// <summary>
        /// All twenty-one solar array simulation objects share group index 8293 and take
        /// sub-indices 1 through 21 in declaration order; for example, SasMppPower is 8293/11. The
        /// item variable is only reassigned between adds, and each new(...) builds a fresh mapper,
        /// so reassigning it leaves entries already appended unchanged. Sub-indices are literals,
        /// so inserting an object in the middle means renumbering every later one by hand.
        /// </summary>
        private void BuildSolarArraySimulation() {
            DeviceObjectItemMapper item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasIrradianceReference, 8293, 1);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasTemperatureReference, 8293, 2);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasActualIrradiance, 8293, 3);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasActualTemperature, 8293, 4);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasIrradianceRampTimeReference, 8293, 5);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasTemperatureRampTimeReference, 8293, 6);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasRemainingIrradianceRampTime, 8293, 7);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasRemainingTemperatureRampTime, 8293, 8);
            TemplateList.Add(item);
            // The three MPP objects take consecutive sub-indices 9, 10 and 11: voltage, then
            // current, then power.
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasMppVoltage, 8293, 9);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasMppCurrent, 8293, 10);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasMppPower, 8293, 11);
            TemplateList.Add(item);
            // Three status objects at 12–14 separate the MPP values from the lookup block. The
            // lookup block runs irradiance, then its voltage and current scales, at 15–17, then
            // the same pattern for temperature at 18–20.
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasCalculatedCurveReady, 8293, 12);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasLookupTableValid, 8293, 13);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasCalculatedCurveLoaded, 8293, 14);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasLookupIrradiance, 8293, 15);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasLookupIrradianceVoltageScale, 8293, 16);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasLookupIrradianceCurrentScale, 8293, 17);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasLookupTemperature, 8293, 18);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasLookupTemperatureVoltageScale, 8293, 19);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasLookupTemperatureCurrentScale, 8293, 20);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.SolarArraySimulation, EFunctionObject.SasActiveRamps, 8293, 21);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Thirty entries go into the PowerIntegrator function group under group index 8294, with
        /// sub-indices 1 through 30 in declaration order.
        /// </summary>
        private void BuildOutputIntegrator() {
            // The Low, Mid and High parts of each integrator are registered as three consecutive
            // sub-indices in that order. For example, SystemEnergyIntegrator takes 1, 2 and 3, and
            // SystemMppEnergyIntegrator takes 4, 5 and 6.
            DeviceObjectItemMapper item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemEnergyIntegratorLow, 8294, 1);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemEnergyIntegratorMid, 8294, 2);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemEnergyIntegratorHigh, 8294, 3);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemMppEnergyIntegratorLow, 8294, 4);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemMppEnergyIntegratorMid, 8294, 5);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemMppEnergyIntegratorHigh, 8294, 6);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.MinimalEnergyThreshold, 8294, 7);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.RelativeEnergyCounter, 8294, 8);
            TemplateList.Add(item);
            // ShadowRegisterAssign at sub-index 9 sits directly before the energy and MPP energy
            // shadow triples at 10–15. The charge shadow triple comes later, at 22–24, after the
            // charge integrator and its threshold and relative counter.
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.ShadowRegisterAssign, 8294, 9);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.EnergyIntegratorShadowLow, 8294, 10);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.EnergyIntegratorShadowMid, 8294, 11);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.EnergyIntegratorShadowHigh, 8294, 12);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.MppEnergyIntegratorShadowLow, 8294, 13);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.MppEnergyIntegratorShadowMid, 8294, 14);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.MppEnergyIntegratorShadowHigh, 8294, 15);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.MinimalMppEnergyThreshold, 8294, 16);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemChargeIntegratorLow, 8294, 17);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemChargeIntegratorMid, 8294, 18);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.SystemChargeIntegratorHigh, 8294, 19);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.MinimalChargeThreshold, 8294, 20);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.RelativeChargeCounter, 8294, 21);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.ChargeIntegratorShadowLow, 8294, 22);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.ChargeIntegratorShadowMid, 8294, 23);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.ChargeIntegratorShadowHigh, 8294, 24);
            TemplateList.Add(item);
            // Conversion factors, counters and the two energy filter settings close the group at
            // sub-indices 25–30.
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.EnergyCounterConversionFactor, 8294, 25);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.ChargeCounterConversionFactor, 8294, 26);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.EnergyCounter, 8294, 27);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.ChargeCounter, 8294, 28);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.EnergyFilterEnable, 8294, 29);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.PowerIntegrator, EFunctionObject.EnergyFilterCutOffFrequency, 8294, 30);
            TemplateList.Add(item);
        }

        /// <summary>
        /// Reuses the shared helper with group index 8200 to emit sub-indices 1–6, then adds
        /// NumberOfDetectedDevices as sub-index 7, which only this query group carries. Calling the
        /// helper first keeps the appended entries in sub-index order 1 to 7.
        /// </summary>
        private void BuildMultiUnitSystemConfigurationQuery() {
            BuildMultiUnitSystemConfiguration(EFunctionsGroups.MultiUnitSystemConfigurationQuery, 8200);
            DeviceObjectItemMapper item = new(EFunctionsGroups.MultiUnitSystemConfigurationQuery, EFunctionObject.NumberOfDetectedDevices, 8200, 7);
            TemplateList.Add(item);
        }
        /// <summary>
        /// The non-query multi-unit system group, under index 8196, has only the six shared objects
        /// and no detected-device count.
        /// </summary>
        private void BuildMultiUnitSystemConfiguration() {
            BuildMultiUnitSystemConfiguration(EFunctionsGroups.MultiUnitSystemConfiguration, 8196);
        }
        /// <summary>
        /// Shared body for both multi-unit system groups. The given group and index go into every
        /// entry, while sub-indices 1 to 6 are fixed here, so both groups lay out DeviceLimitation
        /// through NumberOfSerialDevices identically. Changing a sub-index here changes it for both
        /// groups at once.
        /// </summary>
        private void BuildMultiUnitSystemConfiguration(EFunctionsGroups objectGroup, ushort objectGroupIndex) {
            DeviceObjectItemMapper item = new(objectGroup, EFunctionObject.DeviceLimitation, objectGroupIndex, 1);
            TemplateList.Add(item);
            item = new(objectGroup, EFunctionObject.NumberOfActiveDevices, objectGroupIndex, 2);
            TemplateList.Add(item);
            item = new(objectGroup, EFunctionObject.OperatingMode, objectGroupIndex, 3);
            TemplateList.Add(item);
            item = new(objectGroup, EFunctionObject.MatrixMidpointConnection, objectGroupIndex, 4);
            TemplateList.Add(item);
            item = new(objectGroup, EFunctionObject.NumberOfParallelDevices, objectGroupIndex, 5);
            TemplateList.Add(item);
            item = new(objectGroup, EFunctionObject.NumberOfSerialDevices, objectGroupIndex, 6);
            TemplateList.Add(item);
        }
        /// <summary>
        /// Registers four entries under group index 8204 at sub-indices 2, 3, 4 and 2, so sub-index
        /// 1 is not registered. ModuleMatrixMidpointConnection and MatrixMidpointConnection both
        /// map to 8204/2, and MatrixMidpointConnection is appended last.
        /// </summary>
        private void BuildConverterBoardModuleConfigurationQuery() {
            DeviceObjectItemMapper item = new(EFunctionsGroups.ConverterBoardModuleConfigurationQuery, EFunctionObject.ModuleMatrixMidpointConnection, 8204, 2);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.ConverterBoardModuleConfigurationQuery, EFunctionObject.NumberOfParallelModules, 8204, 3);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.ConverterBoardModuleConfigurationQuery, EFunctionObject.NumberOfSerialModules, 8204, 4);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.ConverterBoardModuleConfigurationQuery, EFunctionObject.MatrixMidpointConnection, 8204, 2);
            TemplateList.Add(item);
        }
        /// <summary>
        /// Follows the same layout as the query method, but under group index 8202. It uses the
        /// same four objects and the same sub-indices 2, 3, 4 and 2, so the two midpoint objects
        /// again share 8202/2.
        /// </summary>
        private void BuildConverterBoardModuleConfiguration() {
            DeviceObjectItemMapper item = new(EFunctionsGroups.ConverterBoardModuleConfiguration, EFunctionObject.ModuleMatrixMidpointConnection, 8202, 2);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.ConverterBoardModuleConfiguration, EFunctionObject.NumberOfParallelModules, 8202, 3);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.ConverterBoardModuleConfiguration, EFunctionObject.NumberOfSerialModules, 8202, 4);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.ConverterBoardModuleConfiguration, EFunctionObject.MatrixMidpointConnection, 8202, 2);
            TemplateList.Add(item);
        }
        /// <summary>
        /// Query variant under group index 8206, with six objects. ActualRole sits at sub-index 5,
        /// which puts SlaveDiscoveryTimeout at 6.
        /// </summary>
        private void BuildMultiUnitDeviceConfigurationQuery() {
            DeviceObjectItemMapper item = new(EFunctionsGroups.MultiUnitDeviceConfigurationQuery, EFunctionObject.RoleDetection, 8206, 1);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfigurationQuery, EFunctionObject.RolePreset, 8206, 2);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfigurationQuery, EFunctionObject.MatrixParallelPosition, 8206, 3);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfigurationQuery, EFunctionObject.MatrixSerialPosition, 8206, 4);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfigurationQuery, EFunctionObject.ActualRole, 8206, 5);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfigurationQuery, EFunctionObject.SlaveDiscoveryTimeout, 8206, 6);
            TemplateList.Add(item);
        }
        /// <summary>
        /// The non-query variant under 8205 has no ActualRole, so SlaveDiscoveryTimeout takes
        /// sub-index 5 here but 6 in the query group. Sub-indices 1–4 match between the two groups,
        /// but an object's sub-index cannot be copied from one group to the other without checking.
        /// </summary>
        private void BuildMultiUnitDeviceConfiguration() {
            DeviceObjectItemMapper item = new(EFunctionsGroups.MultiUnitDeviceConfiguration, EFunctionObject.RoleDetection, 8205, 1);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfiguration, EFunctionObject.RolePreset, 8205, 2);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfiguration, EFunctionObject.MatrixParallelPosition, 8205, 3);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfiguration, EFunctionObject.MatrixSerialPosition, 8205, 4);
            TemplateList.Add(item);
            item = new(EFunctionsGroups.MultiUnitDeviceConfiguration, EFunctionObject.SlaveDiscoveryTimeout, 8205, 5);
            TemplateList.Add(item);
        }
    }
}
