namespace Ixmeto.G5.Resources.Resources {
    public partial class StringResources {
        
        public static string ControlViewOutputSensePower {
            get {
                return ResourceManager.GetString("ControlViewOutputSensePower", resourceCulture);
            }
        }
        
        public static string ControlViewOutputSenseVoltage {
            get {
                return ResourceManager.GetString("ControlViewOutputSenseVoltage", resourceCulture);
            }
        }
        
        public static string ControlViewOutputVoltage {
            get {
                return ResourceManager.GetString("ControlViewOutputVoltage", resourceCulture);
            }
        }
        
        public static string ControlViewPowerControl {
            get {
                return ResourceManager.GetString("ControlViewPowerControl", resourceCulture);
            }
        }
        
        public static string ControlViewPowerControlOff {
            get {
                return ResourceManager.GetString("ControlViewPowerControlOff", resourceCulture);
            }
        }
        
        public static string ControlViewPowerControlOn {
            get {
                return ResourceManager.GetString("ControlViewPowerControlOn", resourceCulture);
            }
        }
        
        public static string ControlViewResistanceControl {
            get {
                return ResourceManager.GetString("ControlViewResistanceControl", resourceCulture);
            }
        }
        
        public static string ControlViewResistanceControlOff {
            get {
                return ResourceManager.GetString("ControlViewResistanceControlOff", resourceCulture);
            }
        }
        
        public static string ControlViewResistanceControlOn {
            get {
                return ResourceManager.GetString("ControlViewResistanceControlOn", resourceCulture);
            }
        }
        
        public static string ControlViewUpperLimit {
            get {
                return ResourceManager.GetString("ControlViewUpperLimit", resourceCulture);
            }
        }
        
        public static string ControlViewVoltageControl {
            get {
                return ResourceManager.GetString("ControlViewVoltageControl", resourceCulture);
            }
        }
        
        public static string ControlViewVoltageControlOff {
            get {
                return ResourceManager.GetString("ControlViewVoltageControlOff", resourceCulture);
            }
        }
        
        public static string ControlViewVoltageControlOn {
            get {
                return ResourceManager.GetString("ControlViewVoltageControlOn", resourceCulture);
            }
        }
        
        public static string ConverterBoardCpu1 {
            get {
                return ResourceManager.GetString("ConverterBoardCpu1", resourceCulture);
            }
        }
        
        public static string ConverterBoardCpu2 {
            get {
                return ResourceManager.GetString("ConverterBoardCpu2", resourceCulture);
            }
        }
        
        public static string ConverterBoardShort {
            get {
                return ResourceManager.GetString("ConverterBoardShort", resourceCulture);
            }
        }
        
        public static string CopyLicenseRequestCodeToClipboard {
            get {
                return ResourceManager.GetString("CopyLicenseRequestCodeToClipboard", resourceCulture);
            }
        }
        
        public static string CouldNotCreateUpdateInformation {
            get {
                return ResourceManager.GetString("CouldNotCreateUpdateInformation", resourceCulture);
            }
        }
        
        public static string CouldNotFindFwFile {
            get {
                return ResourceManager.GetString("CouldNotFindFwFile", resourceCulture);
            }
        }
        
        public static string CouldNotFindPath {
            get {
                return ResourceManager.GetString("CouldNotFindPath", resourceCulture);
            }
        }
        
        public static string Cpu {
            get {
                return ResourceManager.GetString("Cpu", resourceCulture);
            }
        }
        
        public static string CpuColon {
            get {
                return ResourceManager.GetString("CpuColon", resourceCulture);
            }
        }
        
        public static string CrashRecorder {
            get {
                return ResourceManager.GetString("CrashRecorder", resourceCulture);
            }
        }
        
        public static string CrashRecorderHistory {
            get {
                return ResourceManager.GetString("CrashRecorderHistory", resourceCulture);
            }
        }
        
        public static string CrashRecordExportProcessStoppedMessage {
            get {
                return ResourceManager.GetString("CrashRecordExportProcessStoppedMessage", resourceCulture);
            }
        }
        
        public static string CrashReportSelection {
            get {
                return ResourceManager.GetString("CrashReportSelection", resourceCulture);
            }
        }
        
        public static string CrcCalculationError {
            get {
                return ResourceManager.GetString("CrcCalculationError", resourceCulture);
            }
        }
        
        public static string CreateDbcBtn {
            get {
                return ResourceManager.GetString("CreateDbcBtn", resourceCulture);
            }
        }
        
        public static string CreateFileHeader {
            get {
                return ResourceManager.GetString("CreateFileHeader", resourceCulture);
            }
        }
        
        public static string CreateNewDefaultParameterSetWindowInfo {
            get {
                return ResourceManager.GetString("CreateNewDefaultParameterSetWindowInfo", resourceCulture);
            }
        }
        
        public static string CsvFileFilter {
            get {
                return ResourceManager.GetString("CsvFileFilter", resourceCulture);
            }
        }
        
        public static string CtrDebugOutputFileName {
            get {
                return ResourceManager.GetString("CtrDebugOutputFileName", resourceCulture);
            }
        }
        
        public static string Current {
            get {
                return ResourceManager.GetString("Current", resourceCulture);
            }
        }
        
        public static string CurrentOptionsLicensed {
            get {
                return ResourceManager.GetString("CurrentOptionsLicensed", resourceCulture);
            }
        }
        
        public static string CursorValueXaxis {
            get {
                return ResourceManager.GetString("CursorValueXaxis", resourceCulture);
            }
        }
        
        public static string CursorValueYaxis {
            get {
                return ResourceManager.GetString("CursorValueYaxis", resourceCulture);
            }
        }
        
        public static string CurveIsSelected {
            get {
                return ResourceManager.GetString("CurveIsSelected", resourceCulture);
            }
        }
        
        public static string CurveValue {
            get {
                return ResourceManager.GetString("CurveValue", resourceCulture);
            }
        }
        
        public static string DabIdColon {
            get {
                return ResourceManager.GetString("DabIdColon", resourceCulture);
            }
        }
        
        public static string DabLut {
            get {
                return ResourceManager.GetString("DabLut", resourceCulture);
            }
        }
        
        public static string DabLutColon {
            get {
                return ResourceManager.GetString("DabLutColon", resourceCulture);
            }
        }
        
        public static string DabText {
            get {
                return ResourceManager.GetString("DabText", resourceCulture);
            }
        }
        
        public static string DataPointsNotAscencdingErrorMessage {
            get {
                return ResourceManager.GetString("DataPointsNotAscencdingErrorMessage", resourceCulture);
            }
        }
        
        public static string DataPointsWillBeLostMessage {
            get {
                return ResourceManager.GetString("DataPointsWillBeLostMessage", resourceCulture);
            }
        }
        
        public static string DataRangeFormat {
            get {
                return ResourceManager.GetString("DataRangeFormat", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateInvalidErrorCode {
            get {
                return ResourceManager.GetString("DateInvalidErrorCode", resourceCulture);
            }
        }
        
        public static string DcDcBuckCrtl {
            get {
                return ResourceManager.GetString("DcDcBuckCrtl", resourceCulture);
            }
        }
        
        public static string DcDcBuckCurrentController {
            get {
                return ResourceManager.GetString("DcDcBuckCurrentController", resourceCulture);
            }
        }
        
        public static string DcDcBuckIMax {
            get {
                return ResourceManager.GetString("DcDcBuckIMax", resourceCulture);
            }
        }
        
        public static string DcDcBuckIMin {
            get {
                return ResourceManager.GetString("DcDcBuckIMin", resourceCulture);
            }
        }
        
        public static string DcDcBuckIRef {
            get {
                return ResourceManager.GetString("DcDcBuckIRef", resourceCulture);
            }
        }
        
        public static string DcDcBuckPwm {
            get {
                return ResourceManager.GetString("DcDcBuckPwm", resourceCulture);
            }
        }
        
        public static string DcDcBuckUMax {
            get {
                return ResourceManager.GetString("DcDcBuckUMax", resourceCulture);
            }
        }
        
        public static string DcDcBuckUMin {
            get {
                return ResourceManager.GetString("DcDcBuckUMin", resourceCulture);
            }
        }
        
        public static string DcDcBuckURef {
            get {
                return ResourceManager.GetString("DcDcBuckURef", resourceCulture);
            }
        }
        
        public static string DcDcBuckVoltageController {
            get {
                return ResourceManager.GetString("DcDcBuckVoltageController", resourceCulture);
            }
        }
        
        public static string DcDcComparator {
            get {
                return ResourceManager.GetString("DcDcComparator", resourceCulture);
            }
        }
        
        public static string DcDcControlEnterTestState {
            get {
                return ResourceManager.GetString("DcDcControlEnterTestState", resourceCulture);
            }
        }
        
        public static string DcDcControlLeaveTestState {
            get {
                return ResourceManager.GetString("DcDcControlLeaveTestState", resourceCulture);
            }
        }
        
        public static string DcDcDabDabLoad {
            get {
                return ResourceManager.GetString("DcDcDabDabLoad", resourceCulture);
            }
        }
        
        public static string DcDcDabIPrim {
            get {
                return ResourceManager.GetString("DcDcDabIPrim", resourceCulture);
            }
        }
        
        public static string DcDcDabISek {
            get {
                return ResourceManager.GetString("DcDcDabISek", resourceCulture);
            }
        }
        
        public static string DcDcDabUDabLoad {
            get {
                return ResourceManager.GetString("DcDcDabUDabLoad", resourceCulture);
            }
        }
        
        public static string DcDcDutyCycle {
            get {
                return ResourceManager.GetString("DcDcDutyCycle", resourceCulture);
            }
        }
        
        public static string DcDcL1 {
            get {
                return ResourceManager.GetString("DcDcL1", resourceCulture);
            }
        }
        
        public static string DcDcL2 {
            get {
                return ResourceManager.GetString("DcDcL2", resourceCulture);
            }
        }
        
        public static string DcDcL3 {
            get {
                return ResourceManager.GetString("DcDcL3", resourceCulture);
            }
        }
        
        public static string DcDcPA {
            get {
                return ResourceManager.GetString("DcDcPA", resourceCulture);
            }
        }
        
        public static string DcDcPB {
            get {
                return ResourceManager.GetString("DcDcPB", resourceCulture);
            }
        }
        
        public static string DcDcPfcFrequenySimulation {
            get {
                return ResourceManager.GetString("DcDcPfcFrequenySimulation", resourceCulture);
            }
        }
        
        public static string DcDcPfcIAmpL1 {
            get {
                return ResourceManager.GetString("DcDcPfcIAmpL1", resourceCulture);
            }
        }
        
        public static string DcDcPfcIAmpL2 {
            get {
                return ResourceManager.GetString("DcDcPfcIAmpL2", resourceCulture);
            }
        }
        
        public static string DcDcPfcIAmpL3 {
            get {
                return ResourceManager.GetString("DcDcPfcIAmpL3", resourceCulture);
            }
        }
        
        public static string DcDcPfcPrechargeRelais {
            get {
                return ResourceManager.GetString("DcDcPfcPrechargeRelais", resourceCulture);
            }
        }
        
        public static string DcDcPfcUdcBus {
            get {
                return ResourceManager.GetString("DcDcPfcUdcBus", resourceCulture);
            }
        }
        
        public static string DcDcPfcVoltageSimulation1 {
            get {
                return ResourceManager.GetString("DcDcPfcVoltageSimulation1", resourceCulture);
            }
        }
        
        public static string DcDcPfcVoltageSimulation2 {
            get {
                return ResourceManager.GetString("DcDcPfcVoltageSimulation2", resourceCulture);
            }
        }
        
        public static string DcDcPfcVoltageSimulation3 {
            get {
                return ResourceManager.GetString("DcDcPfcVoltageSimulation3", resourceCulture);
            }
        }
        
        public static string DcDcPhaseShift {
            get {
                return ResourceManager.GetString("DcDcPhaseShift", resourceCulture);
            }
        }
        
        public static string DcDcPhaseToSynch {
            get {
                return ResourceManager.GetString("DcDcPhaseToSynch", resourceCulture);
            }
        }
        
        public static string DcDcPtoS {
            get {
                return ResourceManager.GetString("DcDcPtoS", resourceCulture);
            }
        }
        
        public static string DcDcRampMaximum {
            get {
                return ResourceManager.GetString("DcDcRampMaximum", resourceCulture);
            }
        }
        
        public static string DcDcSA {
            get {
                return ResourceManager.GetString("DcDcSA", resourceCulture);
            }
        }
        
        public static string DcDcSB {
            get {
                return ResourceManager.GetString("DcDcSB", resourceCulture);
            }
        }
        
        public static string DcDcScopeName {
            get {
                return ResourceManager.GetString("DcDcScopeName", resourceCulture);
            }
        }
        
        public static string DcDcViewDcDcControl {
            get {
                return ResourceManager.GetString("DcDcViewDcDcControl", resourceCulture);
            }
        }
        
        public static string DcDcViewDcDcIndependentControl {
            get {
                return ResourceManager.GetString("DcDcViewDcDcIndependentControl", resourceCulture);
            }
        }
        
        public static string DcDcViewDcLevelTestDisable {
            get {
                return ResourceManager.GetString("DcDcViewDcLevelTestDisable", resourceCulture);
            }
        }
        
        public static string DcDcViewPowerBoardDisconnected {
            get {
                return ResourceManager.GetString("DcDcViewPowerBoardDisconnected", resourceCulture);
            }
        }
        
        public static string DelayBetweenSweeps {
            get {
                return ResourceManager.GetString("DelayBetweenSweeps", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteChannel {
            get {
                return ResourceManager.GetString("DeleteChannel", resourceCulture);
            }
        }
        
        public static string DeleteConfigBtn {
            get {
                return ResourceManager.GetString("DeleteConfigBtn", resourceCulture);
            }
        }
        
        public static string DeleteConfigHeader {
            get {
                return ResourceManager.GetString("DeleteConfigHeader", resourceCulture);
            }
        }
        
        public static string DeleteLicense {
            get {
                return ResourceManager.GetString("DeleteLicense", resourceCulture);
            }
        }
        
        public static string DeleteLicenseFailed {
            get {
                return ResourceManager.GetString("DeleteLicenseFailed", resourceCulture);
            }
        }
        
        public static string DeleteLicenseWarning {
            get {
                return ResourceManager.GetString("DeleteLicenseWarning", resourceCulture);
            }
        }
        
        public static string DeleteParameterSetOnDeviceToolTip {
            get {
                return ResourceManager.GetString("DeleteParameterSetOnDeviceToolTip", resourceCulture);
            }
        }
        
        public static string DeleteParameterSetOnDeviceUserLevelNotAllowed {
            get {
                return ResourceManager.GetString("DeleteParameterSetOnDeviceUserLevelNotAllowed", resourceCulture);
            }
        }
        
        public static string DeleteSelectedLicenses {
            get {
                return ResourceManager.GetString("DeleteSelectedLicenses", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string DeviceCharacteristics {
            get {
                return ResourceManager.GetString("DeviceCharacteristics", resourceCulture);
            }
        }
        
        public static string DeviceConfigChooseDevice {
            get {
                return ResourceManager.GetString("DeviceConfigChooseDevice", resourceCulture);
            }
        }
        
        public static string DeviceConfigCurrentDevicesNumber {
            get {
                return ResourceManager.GetString("DeviceConfigCurrentDevicesNumber", resourceCulture);
            }
        }
        
        public static string DeviceConfigDetectedDevices {
            get {
                return ResourceManager.GetString("DeviceConfigDetectedDevices", resourceCulture);
            }
        }
        
        public static string DeviceConfigDevice {
            get {
                return ResourceManager.GetString("DeviceConfigDevice", resourceCulture);
            }
        }
        
        public static string DeviceConfigDeviceName {
            get {
                return ResourceManager.GetString("DeviceConfigDeviceName", resourceCulture);
            }
        }
        
        public static string DeviceConfigDeviceSelection {
            get {
                return ResourceManager.GetString("DeviceConfigDeviceSelection", resourceCulture);
            }
        }
        
        public static string DeviceConfigDevicesUsed {
            get {
                return ResourceManager.GetString("DeviceConfigDevicesUsed", resourceCulture);
            }
        }
        
        public static string DeviceConfigDisable {
            get {
                return ResourceManager.GetString("DeviceConfigDisable", resourceCulture);
            }
        }
        
        public static string DeviceConfigEnable {
            get {
                return ResourceManager.GetString("DeviceConfigEnable", resourceCulture);
            }
        }
        
        public static string DeviceConfigIdentify {
            get {
                return ResourceManager.GetString("DeviceConfigIdentify", resourceCulture);
            }
        }
        
        public static string DeviceConfigMatrix {
            get {
                return ResourceManager.GetString("DeviceConfigMatrix", resourceCulture);
            }
        }
        
        public static string DeviceConfigMidpointConnection {
            get {
                return ResourceManager.GetString("DeviceConfigMidpointConnection", resourceCulture);
            }
        }
        
        public static string DeviceConfigNumberOfDevices {
            get {
                return ResourceManager.GetString("DeviceConfigNumberOfDevices", resourceCulture);
            }
        }
        
        public static string DeviceConfigParallel {
            get {
                return ResourceManager.GetString("DeviceConfigParallel", resourceCulture);
            }
        }
        
        public static string DeviceConfigParallelSerialFormat {
            get {
                return ResourceManager.GetString("DeviceConfigParallelSerialFormat", resourceCulture);
            }
        }
        
        public static string DeviceConfigPerformanceData {
            get {
                return ResourceManager.GetString("DeviceConfigPerformanceData", resourceCulture);
            }
        }
        
        public static string DeviceConfigResetNumberOfDevicesLimit {
            get {
                return ResourceManager.GetString("DeviceConfigResetNumberOfDevicesLimit", resourceCulture);
            }
        }
        
        public static string DeviceConfigRole {
            get {
                return ResourceManager.GetString("DeviceConfigRole", resourceCulture);
            }
        }
        
        public static string DeviceConfigSelectMatrix {
            get {
                return ResourceManager.GetString("DeviceConfigSelectMatrix", resourceCulture);
            }
        }
        
        public static string DeviceConfigSerial {
            get {
                return ResourceManager.GetString("DeviceConfigSerial", resourceCulture);
            }
        }
        
        public static string DeviceConfigSerialNumber {
            get {
                return ResourceManager.GetString("DeviceConfigSerialNumber", resourceCulture);
            }
        }
        
        public static string DeviceConfigSingle {
            get {
                return ResourceManager.GetString("DeviceConfigSingle", resourceCulture);
            }
        }
        
        public static string DeviceConfigUnitConfiguration {
            get {
                return ResourceManager.GetString("DeviceConfigUnitConfiguration", resourceCulture);
            }
        }
        
        public static string DeviceConfigUnitNetwork {
            get {
                return ResourceManager.GetString("DeviceConfigUnitNetwork", resourceCulture);
            }
        }
        
        public static string DeviceConfigUserDeviceName {
            get {
                return ResourceManager.GetString("DeviceConfigUserDeviceName", resourceCulture);
            }
        }
        
        public static string DeviceDescription {
            get {
                return ResourceManager.GetString("DeviceDescription", resourceCulture);
            }
        }
        
        public static string DeviceDetailDeviceName {
            get {
                return ResourceManager.GetString("DeviceDetailDeviceName", resourceCulture);
            }
        }
        
        public static string DeviceDetailRpp {
            get {
                return ResourceManager.GetString("DeviceDetailRpp", resourceCulture);
            }
        }
        
        public static string DeviceId {
            get {
                return ResourceManager.GetString("DeviceId", resourceCulture);
            }
        }
        
        public static string DeviceIdentification {
            get {
                return ResourceManager.GetString("DeviceIdentification", resourceCulture);
            }
        }
        
        public static string DeviceInfo {
            get {
                return ResourceManager.GetString("DeviceInfo", resourceCulture);
            }
        }
        
        public static string DeviceInfoFirmware {
            get {
                return ResourceManager.GetString("DeviceInfoFirmware", resourceCulture);
            }
        }
        
        public static string DeviceNotReadyForUpdate {
            get {
                return ResourceManager.GetString("DeviceNotReadyForUpdate", resourceCulture);
            }
        }
        
        public static string DeviceOutputMeasurementOn {
            get {
                return ResourceManager.GetString("DeviceOutputMeasurementOn", resourceCulture);
            }
        }
        
        public static string DeviceSelection {
            get {
                return ResourceManager.GetString("DeviceSelection", resourceCulture);
            }
        }
        
        public static string DeviceStateAcCurrentRms {
            get {
                return ResourceManager.GetString("DeviceStateAcCurrentRms", resourceCulture);
            }
        }
        
        public static string DeviceStateAcDeviceInputsHeader {
            get {
                return ResourceManager.GetString("DeviceStateAcDeviceInputsHeader", resourceCulture);
            }
        }
        
        public static string DeviceStateAcPowerRms {
            get {
                return ResourceManager.GetString("DeviceStateAcPowerRms", resourceCulture);
            }
        }
        
        public static string DeviceStateAcVoltageRms {
            get {
                return ResourceManager.GetString("DeviceStateAcVoltageRms", resourceCulture);
            }
        }
        
        public static string DeviceStateDcDeviceOutputsHeader {
            get {
                return ResourceManager.GetString("DeviceStateDcDeviceOutputsHeader", resourceCulture);
            }
        }
        
        public static string DeviceStateHeader {
            get {
                return ResourceManager.GetString("DeviceStateHeader", resourceCulture);
            }
        }
        
        public static string DeviceStateOutputCurrent {
            get {
                return ResourceManager.GetString("DeviceStateOutputCurrent", resourceCulture);
            }
        }
        
        public static string DeviceStateOutputPower {
            get {
                return ResourceManager.GetString("DeviceStateOutputPower", resourceCulture);
            }
        }
        
        public static string DeviceStateOutputSenseVoltage {
            get {
                return ResourceManager.GetString("DeviceStateOutputSenseVoltage", resourceCulture);
            }
        }
        
        public static string DeviceStateOutputVoltage {
            get {
                return ResourceManager.GetString("DeviceStateOutputVoltage", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperatureCase {
            get {
                return ResourceManager.GetString("DeviceStateTemperatureCase", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperatureDcOutputCurrentShunt {
            get {
                return ResourceManager.GetString("DeviceStateTemperatureDcOutputCurrentShunt", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperaturePcb {
            get {
                return ResourceManager.GetString("DeviceStateTemperaturePcb", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperatureProcessorCore {
            get {
                return ResourceManager.GetString("DeviceStateTemperatureProcessorCore", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperatureProcessorDspeve {
            get {
                return ResourceManager.GetString("DeviceStateTemperatureProcessorDspeve", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperatureProcessorGpu {
            get {
                return ResourceManager.GetString("DeviceStateTemperatureProcessorGpu", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperatureProcessorIva {
            get {
                return ResourceManager.GetString("DeviceStateTemperatureProcessorIva", resourceCulture);
            }
        }
        
        public static string DeviceStateTemperatureProcessorMpu {
            get {
                return ResourceManager.GetString("DeviceStateTemperatureProcessorMpu", resourceCulture);
            }
        }
        
        public static string DeviceStateViewModelDischarging {
            get {
                return ResourceManager.GetString("DeviceStateViewModelDischarging", resourceCulture);
            }
        }
        
        public static string DeviceSwitchDisabledError {
            get {
                return ResourceManager.GetString("DeviceSwitchDisabledError", resourceCulture);
            }
        }
        
        public static string DeviceType {
            get {
                return ResourceManager.GetString("DeviceType", resourceCulture);
            }
        }
        
        public static string DhcpStateActive {
            get {
                return ResourceManager.GetString("DhcpStateActive", resourceCulture);
            }
        }
        
        public static string DhcpStateColumn {
            get {
                return ResourceManager.GetString("DhcpStateColumn", resourceCulture);
            }
        }
        
        public static string DhcpStateInactive {
            get {
                return ResourceManager.GetString("DhcpStateInactive", resourceCulture);
            }
        }
        
        public static string Digital {
            get {
                return ResourceManager.GetString("Digital", resourceCulture);
            }
        }
        
        public static string Digital1 {
            get {
                return ResourceManager.GetString("Digital1", resourceCulture);
            }
        }
        
        public static string Digital2 {
            get {
                return ResourceManager.GetString("Digital2", resourceCulture);
            }
        }
        
        public static string Digital3 {
            get {
                return ResourceManager.GetString("Digital3", resourceCulture);
            }
        }
        
        public static string Digital4 {
            get {
                return ResourceManager.GetString("Digital4", resourceCulture);
            }
        }
        
        public static string Digital5 {
            get {
                return ResourceManager.GetString("Digital5", resourceCulture);
            }
        }
        
        public static string Digital6 {
            get {
                return ResourceManager.GetString("Digital6", resourceCulture);
            }
        }
        
        public static string DigitalIn {
            get {
                return ResourceManager.GetString("DigitalIn", resourceCulture);
            }
        }
        
        public static string DigitalInput {
            get {
                return ResourceManager.GetString("DigitalInput", resourceCulture);
            }
        }
        
        public static string DigitalInput1 {
            get {
                return ResourceManager.GetString("DigitalInput1", resourceCulture);
            }
        }
        
        public static string DigitalInput2 {
            get {
                return ResourceManager.GetString("DigitalInput2", resourceCulture);
            }
        }
        
        public static string DigitalInput3 {
            get {
                return ResourceManager.GetString("DigitalInput3", resourceCulture);
            }
        }
        
        public static string DigitalInput4 {
            get {
                return ResourceManager.GetString("DigitalInput4", resourceCulture);
            }
        }
        
        public static string DigitalInput5 {
            get {
                return ResourceManager.GetString("DigitalInput5", resourceCulture);
            }
        }
        
        public static string DigitalInput6 {
            get {
                return ResourceManager.GetString("DigitalInput6", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionClearIncidents {
            get {
                return ResourceManager.GetString("DigitalInputFunctionClearIncidents", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionControlModeSelect1 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionControlModeSelect1", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionControlModeSelect2 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionControlModeSelect2", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionDcDischargeUnitTrigger {
            get {
                return ResourceManager.GetString("DigitalInputFunctionDcDischargeUnitTrigger", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionEarthFaultError {
            get {
                return ResourceManager.GetString("DigitalInputFunctionEarthFaultError", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionEarthFaultWarning {
            get {
                return ResourceManager.GetString("DigitalInputFunctionEarthFaultWarning", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionEnableSignal1 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionEnableSignal1", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionEnableSignal2 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionEnableSignal2", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionEquipmentUnderTestControlModeSelect {
            get {
                return ResourceManager.GetString("DigitalInputFunctionEquipmentUnderTestControlModeSelect", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionFunctionGenerator1 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionFunctionGenerator1", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionFunctionGenerator2 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionFunctionGenerator2", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionFunctionGenerator3 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionFunctionGenerator3", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionFunctionGeneratorEnable {
            get {
                return ResourceManager.GetString("DigitalInputFunctionFunctionGeneratorEnable", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionNone {
            get {
                return ResourceManager.GetString("DigitalInputFunctionNone", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionParameterSetSelect1 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionParameterSetSelect1", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionParameterSetSelect2 {
            get {
                return ResourceManager.GetString("DigitalInputFunctionParameterSetSelect2", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionRequestActiveInterface {
            get {
                return ResourceManager.GetString("DigitalInputFunctionRequestActiveInterface", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionReserved {
            get {
                return ResourceManager.GetString("DigitalInputFunctionReserved", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionSoftwareControlled {
            get {
                return ResourceManager.GetString("DigitalInputFunctionSoftwareControlled", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionVehicleChargingSafety {
            get {
                return ResourceManager.GetString("DigitalInputFunctionVehicleChargingSafety", resourceCulture);
            }
        }
        
        public static string DigitalInputFunctionVoltageOn {
            get {
                return ResourceManager.GetString("DigitalInputFunctionVoltageOn", resourceCulture);
            }
        }
        
        public static string DigitalInputOutput {
            get {
                return ResourceManager.GetString("DigitalInputOutput", resourceCulture);
            }
        }
        
        public static string DigitalOut {
            get {
                return ResourceManager.GetString("DigitalOut", resourceCulture);
            }
        }
        
        public static string DigitalOutCurrentLed {
            get {
                return ResourceManager.GetString("DigitalOutCurrentLed", resourceCulture);
            }
        }
        
        public static string DigitalOutErrorLed {
            get {
                return ResourceManager.GetString("DigitalOutErrorLed", resourceCulture);
            }
        }
        
        public static string DigitalOutLiveLed {
            get {
                return ResourceManager.GetString("DigitalOutLiveLed", resourceCulture);
            }
        }
        
        public static string DigitalOutPowerLed {
            get {
                return ResourceManager.GetString("DigitalOutPowerLed", resourceCulture);
            }
        }
        
        public static string DigitalOutPowerOnLed {
            get {
                return ResourceManager.GetString("DigitalOutPowerOnLed", resourceCulture);
            }
        }
        
        public static string DigitalOutput {
            get {
                return ResourceManager.GetString("DigitalOutput", resourceCulture);
            }
        }
        
        public static string DigitalOutputFunctionActiveInterfaceAssigned {
            get {
                return ResourceManager.GetString("DigitalOutputFunctionActiveInterfaceAssigned", resourceCulture);
            }
        }
        
        public static string DigitalOutputFunctionDcDischargeUnit {
            get {
                return ResourceManager.GetString("DigitalOutputFunctionDcDischargeUnit", resourceCulture);
            }
        }
        
        public static string DigitalOutputFunctionError {
            get {
                return ResourceManager.GetString("DigitalOutputFunctionError", resourceCulture);
            }
        }
        
        public static string DigitalOutputFunctionExternalFan {
            get {
                return ResourceManager.GetString("DigitalOutputFunctionExternalFan", resourceCulture);
            }
        }
        
        public static string DigitalOutputFunctionFunctionGeneratorRamp {
            get {
                return ResourceManager.GetString("DigitalOutputFunctionFunctionGeneratorRamp", resourceCulture);
            }
        }
        
        public static string DigitalOutputFunctionInsulationMonitoringEnable {
            get {
                return ResourceManager.GetString("DigitalOutputFunctionInsulationMonitoringEnable", resourceCulture);
            }
        }
    }
}
