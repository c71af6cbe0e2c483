using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using Ixmeto.G5.DeviceControl;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Interface encapsulating system I/O object (SIO)
    /// </summary>
    /// <seealso cref="ICommonSystem" />
    public interface ISystem : ICommonSystem
    {
        /// <summary>
        /// Test and connection I/O object
        /// </summary>
        ITopConIo TopConIo { get; }

        /// <summary>
        /// Provides a list of all G5 devices controlled by this system.
        /// </summary>
        /// <returns>List of G5 devices controlled by this system</returns>
        IList<IDevice> GetDevices();

        /// <summary>
        /// Provides the G5 device with the specified ID.
        /// </summary>
        /// <param name="deviceId">ID of the device</param>
        /// <returns>G5 device with the specified ID</returns>
        IDevice GetDevice(ushort deviceId);

        /// <summary>
        /// Provides the G5 device the instance is connected to (or null).
        /// </summary>
        /// <returns>G5 device the instance is connection to (or null)</returns>
        IDevice GetConnectedDevice();

        /// <summary>
        /// Provides a list of all G5 controller boards controlled by this system.
        /// </summary>
        /// <returns>List of G5 controller boards controlled by this system</returns>
        IList<IControllerBoard> GetControllerBoards();

        /// <summary>
        /// Provides a list of all G5 converter boards controlled by this system.
        /// </summary>
        /// <returns>List of G5 converter boards controlled by this system</returns>
        IList<IConverterBoard> GetConverterBoards();

        /// <summary>
        /// Provides the G5 board the instance is connected to (or null).
        /// </summary>
        /// <returns>G5 board the instance is connection to (or null)</returns>
        IBoard GetConnectedBoard();

        /// <summary>
        /// Provides the G5 device type corresponding to the specified target ID.
        /// </summary>
        /// <param name="targetId">device target ID</param>
        /// <returns>type of G5 device with specified target ID</returns>
        G5DeviceType GetDeviceTypeFromTargetId(TargetId targetId);

        /// <summary>
        /// Device overview information of the system
        /// </summary>
        IDeviceOverview DeviceOverview { get; }

        /// <summary>
        /// Monitoring device overview information of the system
        /// </summary>
        IDeviceOverviewMonitoring DeviceOverviewMonitoring { get; }

        /// <summary>
        /// System state of the system
        /// </summary>
        ISystemState SystemState { get; }

        /// <summary>
        /// Monitoring system state of the system
        /// </summary>
        ISystemStateMonitoring SystemStateMonitoring { get; }

        /// <summary>
        /// System commands of the system
        /// </summary>
        ICommands SystemCommands { get; }

        /// <summary>
        /// Actual control values of the system
        /// </summary>
        IActualSystemControlValues ActualControlValues { get; }

        /// <summary>
        /// Monitoring actual control values of the system
        /// </summary>
        IActualSystemControlValuesMonitoring ActualControlValuesMonitoring { get; }

        /// <summary>
        /// EthernetSettings of the system
        /// </summary>
        IEthernetSettings EthernetSettings { get; }

        /// <summary>
        /// Reference values of the system
        /// </summary>
        IReferenceValues ReferenceValues { get; }

        /// <summary>
        /// Monitoring reference values of the system
        /// </summary>
        IReferenceValuesMonitoring ReferenceValuesMonitoring { get; }

        /// <summary>
        /// Reference value multiplexer of the system
        /// </summary>
        IReferenceValuesMultiplexer ReferenceValuesMultiplexer { get; }

        /// <summary>
        /// Monitoring reference value multiplexer of the system
        /// </summary>
        IReferenceValuesMultiplexerMonitoring ReferenceValuesMultiplexerMonitoring { get; }

        /// <summary>
        /// Output control of the system
        /// </summary>
        IOutputControl OutputControl { get; }

        /// <summary>
        /// Voltage output control of the system
        /// </summary>
        IVoltageOutputControl VoltageOutputControl { get; }

        /// <summary>
        /// Current output control of the system
        /// </summary>
        ICurrentOutputControl CurrentOutputControl { get; }

        /// <summary>
        /// Power output control of the system
        /// </summary>
        IPowerOutputControl PowerOutputControl { get; }

        /// <summary>
        /// Resistance control of the system
        /// </summary>
        IResistanceOutputControl ResistanceControl { get; }

        /// <summary>
        /// Conductance control of the system
        /// </summary>
        IResistanceOutputControl ConductanceControl { get; }

        /// <summary>
        /// Monitoring output control of the system
        /// </summary>
        IOutputControlMonitoring OutputControlMonitoring { get; }

        /// <summary>
        /// Monitoring voltage output control of the system
        /// </summary>
        IVoltageOutputControlMonitoring VoltageOutputControlMonitoring { get; }

        /// <summary>
        /// Monitoring current output control of the system
        /// </summary>
        ICurrentOutputControlMonitoring CurrentOutputControlMonitoring { get; }

        /// <summary>
        /// Monitoring power output control of the system
        /// </summary>
        IPowerOutputControlMonitoring PowerOutputControlMonitoring { get; }

        /// <summary>
        /// Monitoring resistance control of the system
        /// </summary>
        IResistanceOutputControlMonitoring ResistanceControlMonitoring { get; }

        /// <summary>
        /// Monitoring conductance control of the system
        /// </summary>
        IResistanceOutputControlMonitoring ConductanceControlMonitoring { get; }

        /// <summary>
        /// Output measurement of the system
        /// </summary>
        IOutputMeasurement OutputMeasurement { get; }

        /// <summary>
        /// Monitoring output measurement of the system
        /// </summary>
        IOutputMeasurementMonitoring OutputMeasurementMonitoring { get; }

        /// <summary>
        /// Safety of the system
        /// </summary>
        ISafety Safety { get; }

        /// <summary>
        /// Monitoring Safety of the system
        /// </summary>
        ISafetyMonitoring SafetyMonitoring { get; }

        /// <summary>
        /// Discharge activity control of the systemIO.
        /// </summary>
        IDischargeActivity DischargeActivity { get; }

        /// <summary>
        /// Monitoring discharge activity control of the system IO.
        /// </summary>
        IDischargeActivityMonitoring DischargeActivityMonitoring { get; }

        /// <summary>
        /// High capacity control of the system
        /// </summary>
        IHighCapacity HighCapacity { get; }

        /// <summary>
        /// Monitoring high capacity control of the system
        /// </summary>
        IHighCapacityMonitoring HighCapacityMonitoring { get; }

        /// <summary>
        /// Pfc configuration of the system
        /// </summary>
        IPfcConfiguration PfcConfiguration { get; }

        /// <summary>
        /// Monitoring Pfc configuration of the system
        /// </summary>
        IPfcConfigurationMonitoring PfcConfigurationMonitoring { get; }

        /// <summary>
        /// Sense of the system
        /// </summary>
        ISense Sense { get; }

        /// <summary>
        /// Monitoring sense of the system
        /// </summary>
        ISenseMonitoring SenseMonitoring { get; }

        /// <summary>
        /// Fan control of the system
        /// </summary>
        IFanControl SystemFanControl { get; }

        /// <summary>
        /// Monitoring fan control of the system
        /// </summary>
        IFanControlMonitoring SystemFanControlMonitoring { get; }

        /// <summary>
        /// System typeplate monitoring
        /// </summary>
        ISystemTypePlateMonitoring SystemTypePlateMonitoring { get; }

        /// <summary>
        /// System typeplate configuration
        /// </summary>
        ISystemTypePlate SystemTypePlate { get; }

        /// <summary>
        /// Load protection of the system
        /// </summary>
        ILoadProtect LoadProtect { get; }

        /// <summary>
        /// Monitoring load protection of the system
        /// </summary>
        ILoadProtectMonitoring LoadProtectMonitoring { get; }

        /// <summary>
        /// Function generator management of the system
        /// </summary>
        IFunctionGeneratorManagement FunctionGeneratorManagement { get; }

        /// <summary>
        /// Monitoring function generator management of the system
        /// </summary>
        IFunctionGeneratorManagementMonitoring FunctionGeneratorManagementMonitoring { get; }

        /// <summary>
        /// Function generator sequence control of the system
        /// </summary>
        IFunctionGeneratorSequenceControl FunctionGeneratorSequenceControl { get; }

        /// <summary>
        /// Monitoring function generator sequence control of the system
        /// </summary>
        IFunctionGeneratorSequenceControlMonitoring FunctionGeneratorSequenceControlMonitoring { get; }

        /// <summary>
        /// Function generator function generator block configuration of the system
        /// </summary>
        IFunctionGeneratorBlockConfiguration FunctionGeneratorBlockConfiguration { get; }

        /// <summary>
        /// Monitoring function generator function generator block configuration of the system
        /// </summary>
        IFunctionGeneratorBlockConfigurationMonitoring FunctionGeneratorBlockConfigurationMonitoring { get; }

        /// <summary>
        /// Multi unit system configuration query of the system
        /// </summary>
        IMultiUnitSystemConfigurationQuery MultiUnitSystemConfigurationQuery { get; }

        /// <summary>
        /// Monitoring Multi unit system configuration query of the system
        /// </summary>
        IMultiUnitSystemConfigurationQueryMonitoring MultiUnitSystemConfigurationQueryMonitoring { get; }

        /// <summary>
        /// Multi unit system configuration of the system
        /// </summary>
        IMultiUnitSystemConfiguration MultiUnitSystemConfiguration { get; }

        /// <summary>
        /// Monitoring multi unit system configuration of the system.
        /// </summary>
        IMultiUnitSystemConfigurationMonitoring MultiUnitSystemConfigurationMonitoring { get; }

        /// <summary>
        /// System FirmwareBroadcast, which is abstract/virtual and belongs to system not to a device between G5 device support and application
        /// </summary>
        IFirmwareBroadCast FirmwareBroadcast { get; }

        /// <summary>
        /// Monitoring of system FirmwareBroadcast, which is abstract/virtual and belongs to system not to a device between G5 device support and application
        /// </summary>
        IFirmwareUpdateMonitoring FirmwareBroadcastMonitoring { get; }

        /// <summary>
        /// Solar array simulation of the system
        /// </summary>
        ISolarArraySimulation SolarArraySimulation { get; }

        /// <summary>
        /// Output integrator of the system
        /// </summary>
        IOutputIntegrator OutputIntegrator { get; }

        /// <summary>
        /// Time stamp of the system
        /// </summary>
        ITimeStamp TimeStamp { get; }

        /// <summary>
        /// Monitoring time stamp of the system
        /// </summary>
        ITimeStampMonitoring TimeStampMonitoring { get; }

        /// <summary>
        /// The system firmware versions overview interface.
        /// </summary>
        ISystemFirmwareVersionsOverview FirmwareVersionsOverview { get; }

        /// <summary>
        /// System reverse polarity protection object (Present only with internal Software module 'ReversePolarityProtection').
        /// </summary>
        ISystemReversePolarityProtection SystemReversePolarityProtection { get; }

        /// <summary>
        /// Monitoring system reverse polarity protection object (Present only with internal Software module ' ReversePolarityProtection').
        /// </summary>
        ISystemReversePolarityProtectionMonitoring SystemReversePolarityProtectionMonitoring { get; }

        /// <summary>
        /// The connection watchdog.
        /// </summary>
        IConnectionWatchdog ConnectionWatchdog { get; }

        /// <summary>
        /// Monitoring the connection watchdog
        /// </summary>
        IConnectionWatchdogMonitoring ConnectionWatchdogMonitoring { get; }

        /// <summary>
        /// The system crash record functionality.
        /// </summary>
        ICrashRecordEventLists CrashRecordEventLists { get; }

        /// <summary>
        /// Get interface information
        /// </summary>
        IActiveInterfaceInformation ActiveInterfaceInformation { get; }

        /// <summary>
        /// Monitor interface information
        /// </summary>
        IActiveInterfaceInformationMonitoring ActiveInterfaceInformationMonitoring { get; }

        /// <summary>
        /// Control active interface
        /// </summary>
        IActiveInterfaceControl ActiveInterfaceControl { get; }

        /// <summary>
        /// Monitor control active interface
        /// </summary>
        IActiveInterfaceControlMonitoring ActiveInterfaceControlMonitoring { get; }

        /// <summary>
        /// AC grid voltage presets.
        /// </summary>
        IAcGridVoltagePresets AcGridVoltagePresets { get; }

        /// <summary>
        /// AC grid frequency presets.
        /// </summary>
        IAcGridFrequencyPresets AcGridFrequencyPresets { get; }

        /// <summary>
        /// AC grid voltage settings.
        /// </summary>
        IAcGridVoltageSettings AcGridVoltageSettings { get; }

        /// <summary>
        /// AC grid frequency settings.
        /// </summary>
        IAcGridFrequencySettings AcGridFrequencySettings { get; }

        /// <summary>
        /// Monitoring AC grid voltage settings.
        /// </summary>
        IAcGridSettingsMonitoring AcGridVoltageSettingsMonitoring { get; }

        /// <summary>
        /// Monitoring AC grid frequency settings.
        /// </summary>
        IAcGridSettingsMonitoring AcGridFrequencySettingsMonitoring { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) sequence control config control
        /// </summary>
        IBatControlSequenceConfig BatControlSequenceConfig { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) sequence control config control monitoring
        /// </summary>
        IBatControlSequenceConfigMonitoring BatControlSequenceConfigMonitoring { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) block config control
        /// </summary>
        IBatControlBlockConfig BatControlBlockConfig { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) block config control monitoring
        /// </summary>
        IBatControlBlockConfigMonitoring BatControlBlockConfigMonitoring { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) stop criterion config control
        /// </summary>
        IBatControlStopCriterionConfig BatControlStopCriterionConfig { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) stop criterion config control monitoring
        /// </summary>
        IBatControlStopCriterionConfigMonitoring BatControlStopCriterionConfigMonitoring { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) action config control
        /// </summary>
        IBatControlActionConfig BatControlActionConfig { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) action config control monitoring
        /// </summary>
        IBatControlActionConfigMonitoring BatControlActionConfigMonitoring { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) sequence run control
        /// </summary>
        IBatControlSequenceRun BatControlSequenceRun { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) sequence run control monitoring
        /// </summary>
        IBatControlSequenceRunMonitoring BatControlSequenceRunMonitoring { get; }

        /// <summary>
        /// G5-Pack1 (BAT-Control) battery config control
        /// </summary>
        public IBatControlBatteryConfig BatControlBatteryConfig { get; }
    }
}
