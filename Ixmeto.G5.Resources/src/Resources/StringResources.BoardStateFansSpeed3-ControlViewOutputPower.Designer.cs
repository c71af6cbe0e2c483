namespace Ixmeto.G5.Resources.Resources {
    public partial class StringResources {
        
        public static string BoardStateFansSpeed3 {
            get {
                return ResourceManager.GetString("BoardStateFansSpeed3", resourceCulture);
            }
        }

        public static string BoardStateFansSpeed3ToolTip {
            get {
                return ResourceManager.GetString("BoardStateFansSpeed3ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateFansSpeed4 {
            get {
                return ResourceManager.GetString("BoardStateFansSpeed4", resourceCulture);
            }
        }
        
        public static string BoardStateFansSpeed4ToolTip {
            get {
                return ResourceManager.GetString("BoardStateFansSpeed4ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateFansSpeed5 {
            get {
                return ResourceManager.GetString("BoardStateFansSpeed5", resourceCulture);
            }
        }
        
        public static string BoardStateFansSpeed5ToolTip {
            get {
                return ResourceManager.GetString("BoardStateFansSpeed5ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateFansSpeedHeader {
            get {
                return ResourceManager.GetString("BoardStateFansSpeedHeader", resourceCulture);
            }
        }
        
        public static string BoardStateHeader {
            get {
                return ResourceManager.GetString("BoardStateHeader", resourceCulture);
            }
        }
        
        public static string BoardStateIActA {
            get {
                return ResourceManager.GetString("BoardStateIActA", resourceCulture);
            }
        }
        
        public static string BoardStateIActAToolTip {
            get {
                return ResourceManager.GetString("BoardStateIActAToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateIActB {
            get {
                return ResourceManager.GetString("BoardStateIActB", resourceCulture);
            }
        }
        
        public static string BoardStateIActBToolTip {
            get {
                return ResourceManager.GetString("BoardStateIActBToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateIActPrim {
            get {
                return ResourceManager.GetString("BoardStateIActPrim", resourceCulture);
            }
        }
        
        public static string BoardStateIActPrimToolTip {
            get {
                return ResourceManager.GetString("BoardStateIActPrimToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateIActSecondary {
            get {
                return ResourceManager.GetString("BoardStateIActSecondary", resourceCulture);
            }
        }
        
        public static string BoardStateIActSecondaryToolTip {
            get {
                return ResourceManager.GetString("BoardStateIActSecondaryToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsL1 {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsL1", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsL1ToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsL1ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsL2 {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsL2", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsL2ToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsL2ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsL3 {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsL3", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsL3ToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsL3ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsNet {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsNet", resourceCulture);
            }
        }
        
        public static string BoardStatePfcCurrentRmsNetToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcCurrentRmsNetToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcHeader {
            get {
                return ResourceManager.GetString("BoardStatePfcHeader", resourceCulture);
            }
        }
        
        public static string BoardStatePfcNetworkFrequency {
            get {
                return ResourceManager.GetString("BoardStatePfcNetworkFrequency", resourceCulture);
            }
        }
        
        public static string BoardStatePfcNetworkFrequencyToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcNetworkFrequencyToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVActDcBus {
            get {
                return ResourceManager.GetString("BoardStatePfcVActDcBus", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVActDcBusToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcVActDcBusToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsL1 {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsL1", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsL1ToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsL1ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsL2 {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsL2", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsL2ToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsL2ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsL3 {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsL3", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsL3ToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsL3ToolTip", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsNet {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsNet", resourceCulture);
            }
        }
        
        public static string BoardStatePfcVRmsNetToolTip {
            get {
                return ResourceManager.GetString("BoardStatePfcVRmsNetToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateSupplyVoltageHeader {
            get {
                return ResourceManager.GetString("BoardStateSupplyVoltageHeader", resourceCulture);
            }
        }
        
        public static string BoardStateTempAmbient {
            get {
                return ResourceManager.GetString("BoardStateTempAmbient", resourceCulture);
            }
        }
        
        public static string BoardStateTempBuckA {
            get {
                return ResourceManager.GetString("BoardStateTempBuckA", resourceCulture);
            }
        }
        
        public static string BoardStateTempBuckB {
            get {
                return ResourceManager.GetString("BoardStateTempBuckB", resourceCulture);
            }
        }
        
        public static string BoardStateTempDabPa {
            get {
                return ResourceManager.GetString("BoardStateTempDabPa", resourceCulture);
            }
        }
        
        public static string BoardStateTempDabPb {
            get {
                return ResourceManager.GetString("BoardStateTempDabPb", resourceCulture);
            }
        }
        
        public static string BoardStateTempDabSa {
            get {
                return ResourceManager.GetString("BoardStateTempDabSa", resourceCulture);
            }
        }
        
        public static string BoardStateTempDabSb {
            get {
                return ResourceManager.GetString("BoardStateTempDabSb", resourceCulture);
            }
        }
        
        public static string BoardStateTempPcb {
            get {
                return ResourceManager.GetString("BoardStateTempPcb", resourceCulture);
            }
        }
        
        public static string BoardStateTempPfcL1 {
            get {
                return ResourceManager.GetString("BoardStateTempPfcL1", resourceCulture);
            }
        }
        
        public static string BoardStateTempPfcL2 {
            get {
                return ResourceManager.GetString("BoardStateTempPfcL2", resourceCulture);
            }
        }
        
        public static string BoardStateTempPfcL3 {
            get {
                return ResourceManager.GetString("BoardStateTempPfcL3", resourceCulture);
            }
        }
        
        public static string BoardStateTempPfcRes {
            get {
                return ResourceManager.GetString("BoardStateTempPfcRes", resourceCulture);
            }
        }
        
        public static string BoardStateVActDabLoad {
            get {
                return ResourceManager.GetString("BoardStateVActDabLoad", resourceCulture);
            }
        }
        
        public static string BoardStateVActDabLoadToolTip {
            get {
                return ResourceManager.GetString("BoardStateVActDabLoadToolTip", resourceCulture);
            }
        }
        
        public static string BoardStateVActDcLoad {
            get {
                return ResourceManager.GetString("BoardStateVActDcLoad", resourceCulture);
            }
        }
        
        public static string BoardStateVActDcLoadToolTip {
            get {
                return ResourceManager.GetString("BoardStateVActDcLoadToolTip", resourceCulture);
            }
        }
        
        public static string BoardType {
            get {
                return ResourceManager.GetString("BoardType", resourceCulture);
            }
        }
        
        public static string BoardTypeColon {
            get {
                return ResourceManager.GetString("BoardTypeColon", resourceCulture);
            }
        }
        
        public static string Bootloader {
            get {
                return ResourceManager.GetString("Bootloader", resourceCulture);
            }
        }
        
        public static string BootloaderColon {
            get {
                return ResourceManager.GetString("BootloaderColon", resourceCulture);
            }
        }
        
        public static string BuckDcLoadM {
            get {
                return ResourceManager.GetString("BuckDcLoadM", resourceCulture);
            }
        }
        
        public static string BuckIdColon {
            get {
                return ResourceManager.GetString("BuckIdColon", resourceCulture);
            }
        }
        
        public static string BuckIPhaseA {
            get {
                return ResourceManager.GetString("BuckIPhaseA", resourceCulture);
            }
        }
        
        public static string BuckIPhaseB {
            get {
                return ResourceManager.GetString("BuckIPhaseB", resourceCulture);
            }
        }
        
        public static string BuckText {
            get {
                return ResourceManager.GetString("BuckText", resourceCulture);
            }
        }
        
        public static string ButtonClose {
            get {
                return ResourceManager.GetString("ButtonClose", resourceCulture);
            }
        }
        
        public static string ButtonCopy {
            get {
                return ResourceManager.GetString("ButtonCopy", resourceCulture);
            }
        }
        
        public static string ButtonCsvExport {
            get {
                return ResourceManager.GetString("ButtonCsvExport", resourceCulture);
            }
        }
        
        public static string ButtonDelete {
            get {
                return ResourceManager.GetString("ButtonDelete", resourceCulture);
            }
        }
        
        public static string ButtonIncidentHistory {
            get {
                return ResourceManager.GetString("ButtonIncidentHistory", resourceCulture);
            }
        }
        
        public static string ButtonNew {
            get {
                return ResourceManager.GetString("ButtonNew", resourceCulture);
            }
        }
        
        public static string ButtonOk {
            get {
                return ResourceManager.GetString("ButtonOk", resourceCulture);
            }
        }
        
        public static string Bytes {
            get {
                return ResourceManager.GetString("Bytes", resourceCulture);
            }
        }
        
        public static string Calculate {
            get {
                return ResourceManager.GetString("Calculate", resourceCulture);
            }
        }
        
        public static string CalculateBlockTimeToolTip {
            get {
                return ResourceManager.GetString("CalculateBlockTimeToolTip", resourceCulture);
            }
        }
        
        public static string CanBaudrate {
            get {
                return ResourceManager.GetString("CanBaudrate", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CancelExport {
            get {
                return ResourceManager.GetString("CancelExport", resourceCulture);
            }
        }
        
        public static string CanMpBaudRate {
            get {
                return ResourceManager.GetString("CanMpBaudRate", resourceCulture);
            }
        }
        
        public static string CanMpCreateFileBtn {
            get {
                return ResourceManager.GetString("CanMpCreateFileBtn", resourceCulture);
            }
        }
        
        public static string CanMpDeleteConfigBtn {
            get {
                return ResourceManager.GetString("CanMpDeleteConfigBtn", resourceCulture);
            }
        }
        
        public static string CanMpDownloadConfigBtn {
            get {
                return ResourceManager.GetString("CanMpDownloadConfigBtn", resourceCulture);
            }
        }
        
        public static string CanMpDownloadConfigurationHeader {
            get {
                return ResourceManager.GetString("CanMpDownloadConfigurationHeader", resourceCulture);
            }
        }
        
        public static string CanMpExtendedId {
            get {
                return ResourceManager.GetString("CanMpExtendedId", resourceCulture);
            }
        }
        
        public static string CanMpInterfaceVersion {
            get {
                return ResourceManager.GetString("CanMpInterfaceVersion", resourceCulture);
            }
        }
        
        public static string CanMpLoadFileBtn {
            get {
                return ResourceManager.GetString("CanMpLoadFileBtn", resourceCulture);
            }
        }
        
        public static string CanMpMessagesHeader {
            get {
                return ResourceManager.GetString("CanMpMessagesHeader", resourceCulture);
            }
        }
        
        public static string CanMpNameOfConfiguration {
            get {
                return ResourceManager.GetString("CanMpNameOfConfiguration", resourceCulture);
            }
        }
        
        public static string CanMpNameOfConfigurationOptional {
            get {
                return ResourceManager.GetString("CanMpNameOfConfigurationOptional", resourceCulture);
            }
        }
        
        public static string CanMpNumberOfMessagesOnDevice {
            get {
                return ResourceManager.GetString("CanMpNumberOfMessagesOnDevice", resourceCulture);
            }
        }
        
        public static string CanMpReadConfigBtn {
            get {
                return ResourceManager.GetString("CanMpReadConfigBtn", resourceCulture);
            }
        }
        
        public static string CanMpSettingsHeader {
            get {
                return ResourceManager.GetString("CanMpSettingsHeader", resourceCulture);
            }
        }
        
        public static string CanMpSettingsSource {
            get {
                return ResourceManager.GetString("CanMpSettingsSource", resourceCulture);
            }
        }
        
        public static string CanMpSigScaleCustom1 {
            get {
                return ResourceManager.GetString("CanMpSigScaleCustom1", resourceCulture);
            }
        }
        
        public static string CanMpSigScaleCustom2 {
            get {
                return ResourceManager.GetString("CanMpSigScaleCustom2", resourceCulture);
            }
        }
        
        public static string CanMpSigScaleCustom3 {
            get {
                return ResourceManager.GetString("CanMpSigScaleCustom3", resourceCulture);
            }
        }
        
        public static string CanMpTabHeader {
            get {
                return ResourceManager.GetString("CanMpTabHeader", resourceCulture);
            }
        }
        
        public static string CannotWriteValueToDevice {
            get {
                return ResourceManager.GetString("CannotWriteValueToDevice", resourceCulture);
            }
        }

        public static string CapacityModeButtonLowCapNotSupportedToolTip {
            get {
                return ResourceManager.GetString("CapacityModeButtonLowCapNotSupportedToolTip", resourceCulture);
            }
        }
        
        public static string CapacityModeButtonToolTip {
            get {
                return ResourceManager.GetString("CapacityModeButtonToolTip", resourceCulture);
            }
        }
        
        public static string Cards {
            get {
                return ResourceManager.GetString("Cards", resourceCulture);
            }
        }
        
        public static string ChangeActiveInterfaceConfiguration {
            get {
                return ResourceManager.GetString("ChangeActiveInterfaceConfiguration", resourceCulture);
            }
        }
        
        public static string ChangeChannel {
            get {
                return ResourceManager.GetString("ChangeChannel", resourceCulture);
            }
        }
        
        public static string ChannelNumber {
            get {
                return ResourceManager.GetString("ChannelNumber", resourceCulture);
            }
        }
        
        public static string Channels {
            get {
                return ResourceManager.GetString("Channels", resourceCulture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", resourceCulture);
            }
        }
        
        public static string ClearErrors {
            get {
                return ResourceManager.GetString("ClearErrors", resourceCulture);
            }
        }
        
        public static string ClearFilter {
            get {
                return ResourceManager.GetString("ClearFilter", resourceCulture);
            }
        }
        
        public static string ClearIncidents {
            get {
                return ResourceManager.GetString("ClearIncidents", resourceCulture);
            }
        }
        
        public static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }
        
        public static string CodeElapsedErrorCode {
            get {
                return ResourceManager.GetString("CodeElapsedErrorCode", resourceCulture);
            }
        }
        
        public static string CodeInvalidErrorCode {
            get {
                return ResourceManager.GetString("CodeInvalidErrorCode", resourceCulture);
            }
        }
        
        public static string CollapseAll {
            get {
                return ResourceManager.GetString("CollapseAll", resourceCulture);
            }
        }
        
        public static string ComPort {
            get {
                return ResourceManager.GetString("ComPort", resourceCulture);
            }
        }
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        public static string ConfigurationAcMaximumFrequency {
            get {
                return ResourceManager.GetString("ConfigurationAcMaximumFrequency", resourceCulture);
            }
        }
        
        public static string ConfigurationAcMinimumFrequency {
            get {
                return ResourceManager.GetString("ConfigurationAcMinimumFrequency", resourceCulture);
            }
        }
        
        public static string ConfigurationAcNominalFrequency {
            get {
                return ResourceManager.GetString("ConfigurationAcNominalFrequency", resourceCulture);
            }
        }
        
        public static string ConfigurationActualDeviceOutputCapacityTooltip {
            get {
                return ResourceManager.GetString("ConfigurationActualDeviceOutputCapacityTooltip", resourceCulture);
            }
        }
        
        public static string ConfigurationBehaviorAtVoltageOff {
            get {
                return ResourceManager.GetString("ConfigurationBehaviorAtVoltageOff", resourceCulture);
            }
        }
        
        public static string ConfigurationCapacity {
            get {
                return ResourceManager.GetString("ConfigurationCapacity", resourceCulture);
            }
        }
        
        public static string ConfigurationCapacityMode {
            get {
                return ResourceManager.GetString("ConfigurationCapacityMode", resourceCulture);
            }
        }
        
        public static string ConfigurationConductanceController {
            get {
                return ResourceManager.GetString("ConfigurationConductanceController", resourceCulture);
            }
        }
        
        public static string ConfigurationController {
            get {
                return ResourceManager.GetString("ConfigurationController", resourceCulture);
            }
        }
        
        public static string ConfigurationControllerObservation {
            get {
                return ResourceManager.GetString("ConfigurationControllerObservation", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentController {
            get {
                return ResourceManager.GetString("ConfigurationCurrentController", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentFilterCutOff {
            get {
                return ResourceManager.GetString("ConfigurationCurrentFilterCutOff", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentFilterKp {
            get {
                return ResourceManager.GetString("ConfigurationCurrentFilterKp", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentKi {
            get {
                return ResourceManager.GetString("ConfigurationCurrentKi", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentKp {
            get {
                return ResourceManager.GetString("ConfigurationCurrentKp", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentOvershootMaxLevel {
            get {
                return ResourceManager.GetString("ConfigurationCurrentOvershootMaxLevel", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentOvershootMaxTime {
            get {
                return ResourceManager.GetString("ConfigurationCurrentOvershootMaxTime", resourceCulture);
            }
        }
        
        public static string ConfigurationCurrentSlope {
            get {
                return ResourceManager.GetString("ConfigurationCurrentSlope", resourceCulture);
            }
        }
        
        public static string ConfigurationDeviceOutputCapacityValueActual {
            get {
                return ResourceManager.GetString("ConfigurationDeviceOutputCapacityValueActual", resourceCulture);
            }
        }
        
        public static string ConfigurationDisabledSlopeToolTip {
            get {
                return ResourceManager.GetString("ConfigurationDisabledSlopeToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationDischargeOutAtVoltageOff {
            get {
                return ResourceManager.GetString("ConfigurationDischargeOutAtVoltageOff", resourceCulture);
            }
        }
        
        public static string ConfigurationDischargeOutAtVoltageOffToolTip {
            get {
                return ResourceManager.GetString("ConfigurationDischargeOutAtVoltageOffToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationDischargeOutAtVoltageOffValue0 {
            get {
                return ResourceManager.GetString("ConfigurationDischargeOutAtVoltageOffValue0", resourceCulture);
            }
        }
        
        public static string ConfigurationDischargeOutAtVoltageOffValue1 {
            get {
                return ResourceManager.GetString("ConfigurationDischargeOutAtVoltageOffValue1", resourceCulture);
            }
        }
        
        public static string ConfigurationDischargeOutAtVoltageOn {
            get {
                return ResourceManager.GetString("ConfigurationDischargeOutAtVoltageOn", resourceCulture);
            }
        }
        
        public static string ConfigurationEnabledSlopeToolTip {
            get {
                return ResourceManager.GetString("ConfigurationEnabledSlopeToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationEnableVoltageSensing {
            get {
                return ResourceManager.GetString("ConfigurationEnableVoltageSensing", resourceCulture);
            }
        }
        
        public static string ConfigurationEnableVoltageSensingTooltip {
            get {
                return ResourceManager.GetString("ConfigurationEnableVoltageSensingTooltip", resourceCulture);
            }
        }
        
        public static string ConfigurationHighCapacity {
            get {
                return ResourceManager.GetString("ConfigurationHighCapacity", resourceCulture);
            }
        }
        
        public static string ConfigurationHighCapacityState {
            get {
                return ResourceManager.GetString("ConfigurationHighCapacityState", resourceCulture);
            }
        }
        
        public static string ConfigurationHighCapacityStateDisabled {
            get {
                return ResourceManager.GetString("ConfigurationHighCapacityStateDisabled", resourceCulture);
            }
        }
        
        public static string ConfigurationHighCapacityStateEnabled {
            get {
                return ResourceManager.GetString("ConfigurationHighCapacityStateEnabled", resourceCulture);
            }
        }
        
        public static string ConfigurationHighCapacityStateTransition {
            get {
                return ResourceManager.GetString("ConfigurationHighCapacityStateTransition", resourceCulture);
            }
        }
        
        public static string ConfigurationHighCapacityStateUnknown {
            get {
                return ResourceManager.GetString("ConfigurationHighCapacityStateUnknown", resourceCulture);
            }
        }
        
        public static string ConfigurationLowCapacity {
            get {
                return ResourceManager.GetString("ConfigurationLowCapacity", resourceCulture);
            }
        }
        
        public static string ConfigurationLowVoltageDisable {
            get {
                return ResourceManager.GetString("ConfigurationLowVoltageDisable", resourceCulture);
            }
        }
        
        public static string ConfigurationLowVoltageEnable {
            get {
                return ResourceManager.GetString("ConfigurationLowVoltageEnable", resourceCulture);
            }
        }
        
        public static string ConfigurationLowVoltageRipleReduction {
            get {
                return ResourceManager.GetString("ConfigurationLowVoltageRipleReduction", resourceCulture);
            }
        }
        
        public static string ConfigurationName {
            get {
                return ResourceManager.GetString("ConfigurationName", resourceCulture);
            }
        }
        
        public static string ConfigurationOutputDisabled {
            get {
                return ResourceManager.GetString("ConfigurationOutputDisabled", resourceCulture);
            }
        }
        
        public static string ConfigurationOutputDisableOutputMeasurementTooltip {
            get {
                return ResourceManager.GetString("ConfigurationOutputDisableOutputMeasurementTooltip", resourceCulture);
            }
        }
        
        public static string ConfigurationOutputDischarge {
            get {
                return ResourceManager.GetString("ConfigurationOutputDischarge", resourceCulture);
            }
        }
        
        public static string ConfigurationOutputEnabled {
            get {
                return ResourceManager.GetString("ConfigurationOutputEnabled", resourceCulture);
            }
        }
        
        public static string ConfigurationOutputMeasurement {
            get {
                return ResourceManager.GetString("ConfigurationOutputMeasurement", resourceCulture);
            }
        }
        
        public static string ConfigurationPowerController {
            get {
                return ResourceManager.GetString("ConfigurationPowerController", resourceCulture);
            }
        }
        
        public static string ConfigurationPowerOvershootMaxLevel {
            get {
                return ResourceManager.GetString("ConfigurationPowerOvershootMaxLevel", resourceCulture);
            }
        }
        
        public static string ConfigurationPowerOvershootMaxTime {
            get {
                return ResourceManager.GetString("ConfigurationPowerOvershootMaxTime", resourceCulture);
            }
        }
        
        public static string ConfigurationPowerSlope {
            get {
                return ResourceManager.GetString("ConfigurationPowerSlope", resourceCulture);
            }
        }
        
        public static string ConfigurationQuadrantMode {
            get {
                return ResourceManager.GetString("ConfigurationQuadrantMode", resourceCulture);
            }
        }
        
        public static string ConfigurationQuadrantMode0 {
            get {
                return ResourceManager.GetString("ConfigurationQuadrantMode0", resourceCulture);
            }
        }
        
        public static string ConfigurationQuadrantMode1 {
            get {
                return ResourceManager.GetString("ConfigurationQuadrantMode1", resourceCulture);
            }
        }
        
        public static string ConfigurationQuadrantMode2 {
            get {
                return ResourceManager.GetString("ConfigurationQuadrantMode2", resourceCulture);
            }
        }
        
        public static string ConfigurationReduction {
            get {
                return ResourceManager.GetString("ConfigurationReduction", resourceCulture);
            }
        }
        
        public static string ConfigurationReferenceValues {
            get {
                return ResourceManager.GetString("ConfigurationReferenceValues", resourceCulture);
            }
        }
        
        public static string ConfigurationResistanceController {
            get {
                return ResourceManager.GetString("ConfigurationResistanceController", resourceCulture);
            }
        }
        
        public static string ConfigurationResistanceSlope {
            get {
                return ResourceManager.GetString("ConfigurationResistanceSlope", resourceCulture);
            }
        }
        
        public static string ConfigurationSenseDropVoltageEnabledToolTip {
            get {
                return ResourceManager.GetString("ConfigurationSenseDropVoltageEnabledToolTip", resourceCulture);
            }
        }
        
        public static string ConfigurationSenseDropVoltageMaxDelay {
            get {
                return ResourceManager.GetString("ConfigurationSenseDropVoltageMaxDelay", resourceCulture);
            }
        }
        
        public static string ConfigurationSenseDropVoltageMaxLevel {
            get {
                return ResourceManager.GetString("ConfigurationSenseDropVoltageMaxLevel", resourceCulture);
            }
        }
        
        public static string ConfigurationSensing {
            get {
                return ResourceManager.GetString("ConfigurationSensing", resourceCulture);
            }
        }
        
        public static string ConfigurationSensingMaxVoltageAdjust {
            get {
                return ResourceManager.GetString("ConfigurationSensingMaxVoltageAdjust", resourceCulture);
            }
        }
        
        public static string ConfigurationSensingObservation {
            get {
                return ResourceManager.GetString("ConfigurationSensingObservation", resourceCulture);
            }
        }
        
        public static string ConfigurationSlopes {
            get {
                return ResourceManager.GetString("ConfigurationSlopes", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageController {
            get {
                return ResourceManager.GetString("ConfigurationVoltageController", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageDabOnOffTooltip {
            get {
                return ResourceManager.GetString("ConfigurationVoltageDabOnOffTooltip", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageFilterCutOff {
            get {
                return ResourceManager.GetString("ConfigurationVoltageFilterCutOff", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageFilterKp {
            get {
                return ResourceManager.GetString("ConfigurationVoltageFilterKp", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageKi {
            get {
                return ResourceManager.GetString("ConfigurationVoltageKi", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageKp {
            get {
                return ResourceManager.GetString("ConfigurationVoltageKp", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageOvershootMaxLevel {
            get {
                return ResourceManager.GetString("ConfigurationVoltageOvershootMaxLevel", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageOvershootMaxTime {
            get {
                return ResourceManager.GetString("ConfigurationVoltageOvershootMaxTime", resourceCulture);
            }
        }
        
        public static string ConfigurationVoltageSlope {
            get {
                return ResourceManager.GetString("ConfigurationVoltageSlope", resourceCulture);
            }
        }
        
        public static string ConfiguringNotPossible {
            get {
                return ResourceManager.GetString("ConfiguringNotPossible", resourceCulture);
            }
        }
        
        public static string ConnectedDevice {
            get {
                return ResourceManager.GetString("ConnectedDevice", resourceCulture);
            }
        }
        
        public static string ConnectedStatus {
            get {
                return ResourceManager.GetString("ConnectedStatus", resourceCulture);
            }
        }
        
        public static string ConnectionLostCrashRecorderWillBeClosedMessage {
            get {
                return ResourceManager.GetString("ConnectionLostCrashRecorderWillBeClosedMessage", resourceCulture);
            }
        }
        
        public static string ConnectionManager {
            get {
                return ResourceManager.GetString("ConnectionManager", resourceCulture);
            }
        }
        
        public static string ConnectionWatchdog {
            get {
                return ResourceManager.GetString("ConnectionWatchdog", resourceCulture);
            }
        }
        
        public static string Consistent {
            get {
                return ResourceManager.GetString("Consistent", resourceCulture);
            }
        }
        
        public static string ContactSupportOnPersistingError {
            get {
                return ResourceManager.GetString("ContactSupportOnPersistingError", resourceCulture);
            }
        }
        
        public static string ContentDots {
            get {
                return ResourceManager.GetString("ContentDots", resourceCulture);
            }
        }
        
        public static string ControllerBoardShort {
            get {
                return ResourceManager.GetString("ControllerBoardShort", resourceCulture);
            }
        }
        
        public static string ControlModeChanged {
            get {
                return ResourceManager.GetString("ControlModeChanged", resourceCulture);
            }
        }
        
        public static string ControlViewControl {
            get {
                return ResourceManager.GetString("ControlViewControl", resourceCulture);
            }
        }
        
        public static string ControlViewCurrentControl {
            get {
                return ResourceManager.GetString("ControlViewCurrentControl", resourceCulture);
            }
        }
        
        public static string ControlViewCurrentControlOff {
            get {
                return ResourceManager.GetString("ControlViewCurrentControlOff", resourceCulture);
            }
        }
        
        public static string ControlViewCurrentControlOn {
            get {
                return ResourceManager.GetString("ControlViewCurrentControlOn", resourceCulture);
            }
        }
        
        public static string ControlViewInternalConductance {
            get {
                return ResourceManager.GetString("ControlViewInternalConductance", resourceCulture);
            }
        }
        
        public static string ControlViewInternalResistance {
            get {
                return ResourceManager.GetString("ControlViewInternalResistance", resourceCulture);
            }
        }
        
        public static string ControlViewLoadResistance {
            get {
                return ResourceManager.GetString("ControlViewLoadResistance", resourceCulture);
            }
        }
        
        public static string ControlViewLowerLimit {
            get {
                return ResourceManager.GetString("ControlViewLowerLimit", resourceCulture);
            }
        }
        
        public static string ControlViewOutputCurrent {
            get {
                return ResourceManager.GetString("ControlViewOutputCurrent", resourceCulture);
            }
        }
        
        public static string ControlViewOutputPower {
            get {
                return ResourceManager.GetString("ControlViewOutputPower", resourceCulture);
            }
        }
    }
}
