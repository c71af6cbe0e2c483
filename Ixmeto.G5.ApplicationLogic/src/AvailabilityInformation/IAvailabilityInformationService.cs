using System;
using Ixmeto.Common.DeviceControl;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.ApplicationLogic.UserLevels;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.AvailabilityInformation
{
    /// <summary>
    /// Handler for changes of the availability information.
    /// </summary>
    public delegate void AvailabilityInformationChangedHandler(object sender, AvailabilityInformationEventArgs args);

    /// <summary>
    /// Availability information service - contains all logic for enable/disable ui controls.
    /// </summary>
    public interface IAvailabilityInformationService : IUserLevelObserver, ILicensingOptionsObserver, IDisposable
    {
        /// <summary>
        /// Occurs when the availability information changed.
        /// </summary>
        event AvailabilityInformationChangedHandler AvailabilityInformationChangedEvent;

        /// <summary>
        /// Gets the device type.
        /// </summary>
        G5DeviceType DeviceType { get; }

        /// <summary>
        /// Gets the role.
        /// </summary>
        Role Role { get; }

        /// <summary>
        /// Gets a value indicating whether the device is connected.
        /// </summary>
        bool Connected { get; }

        /// <summary>
        /// Gets the user level.
        /// </summary>
        UserLevelType UserLevel { get; }

        /// <summary>
        /// Gets the system state.
        /// </summary>
        G5State SystemState { get; }

        /// <summary>
        /// Gets a value indicating whether the active interface has write access.
        /// </summary>
        bool ActiveInterfaceWriteAccess { get; }

        /// <summary>
        /// Gets the product type.
        /// </summary>
        ProductTypeInternal ProductType { get; }

        /// <summary>
        /// Gets the availability of the active interface.
        /// </summary>
        AvailabilityInformationDto ActiveInterfaceState { get; }

        /// <summary>
        /// Gets the availability of the ac grid settings.
        /// </summary>
        AvailabilityInformationDto AcGridSettingsState { get; }

        /// <summary>
        /// Gets the availability of the controller adjustment.
        /// </summary>
        AvailabilityInformationDto AdjustCtrTc5State { get; }

        /// <summary>
        /// Gets the availability of the DC/DC adjustment.
        /// </summary>
        AvailabilityInformationDto AdjustDcDcState { get; }

        /// <summary>
        /// Gets the availability of the adjustment.
        /// </summary>
        AvailabilityInformationDto AdjustmentState { get; }

        /// <summary>
        /// Gets the availability of the board status.
        /// </summary>
        AvailabilityInformationDto BoardStatusState { get; }

        /// <summary>
        /// Gets the availability of the configuration.
        /// </summary>
        AvailabilityInformationDto ConfigurationState { get; }

        /// <summary>
        /// Gets the availability of the CAN multi-purpose configuration.
        /// </summary>
        AvailabilityInformationDto CanMpConfigurationState { get; }

        /// <summary>
        /// Gets the availability of the connection manager.
        /// </summary>
        AvailabilityInformationDto ConnectionManagerState { get; }

        /// <summary>
        /// Gets the availability of the control.
        /// </summary>
        AvailabilityInformationDto ControlState { get; }

        /// <summary>
        /// Gets the availability of the device state.
        /// </summary>
        AvailabilityInformationDto DeviceStateState { get; }

        /// <summary>
        /// Gets the availability of the DC/DC scope.
        /// </summary>
        AvailabilityInformationDto DcDcScopeState { get; }

        /// <summary>
        /// Gets the availability of the expert functions.
        /// </summary>
        AvailabilityInformationDto ExpertState { get; }

        /// <summary>
        /// Gets the availability of the firmware update.
        /// </summary>
        AvailabilityInformationDto FirmwareUpdateState { get; }

        /// <summary>
        /// Gets the availability of the function generator.
        /// </summary>
        AvailabilityInformationDto FunctionGeneratorState { get; }

        /// <summary>
        /// Gets the availability of the hardware toolbar.
        /// </summary>
        AvailabilityInformationDto HardwareToolbarState { get; }

        /// <summary>
        /// Gets the availability of the incidents.
        /// </summary>
        AvailabilityInformationDto IncidentsState { get; }

        /// <summary>
        /// Gets the availability of the input/output configuration.
        /// </summary>
        AvailabilityInformationDto InputOutputConfigurationState { get; }

        /// <summary>
        /// Gets the availability of the licensing.
        /// </summary>
        AvailabilityInformationDto LicensingState { get; }

        /// <summary>
        /// Gets the availability of the load protection.
        /// </summary>
        AvailabilityInformationDto LoadProtectState { get; }

        /// <summary>
        /// Gets the availability of the main scope.
        /// </summary>
        AvailabilityInformationDto MainScopeState { get; }

        /// <summary>
        /// Gets the availability of the manual control of the analog inputs/outputs.
        /// </summary>
        AvailabilityInformationDto ManualControlAnalogInOutState { get; }

        /// <summary>
        /// Gets the availability of the manual control of the digital inputs/outputs 1.
        /// </summary>
        AvailabilityInformationDto ManualControlDigInOut1State { get; }

        /// <summary>
        /// Gets the availability of the manual control of the digital inputs/outputs 2.
        /// </summary>
        AvailabilityInformationDto ManualControlDigInOut2State { get; }

        /// <summary>
        /// Gets the availability of the manual control.
        /// </summary>
        AvailabilityInformationDto ManualControlState { get; }

        /// <summary>
        /// Gets the availability of the multi device functions.
        /// </summary>
        AvailabilityInformationDto MultiDeviceState { get; }

        /// <summary>
        /// Gets the availability of the parameter set configuration.
        /// </summary>
        AvailabilityInformationDto ParameterSetConfigurationState { get; }

        /// <summary>
        /// Gets the availability of the parameters.
        /// </summary>
        AvailabilityInformationDto ParameterState { get; }

        /// <summary>
        /// Gets the availability of restoring the factory settings.
        /// </summary>
        AvailabilityInformationDto RestoreFactorySettingsState { get; }

        /// <summary>
        /// Gets the availability of the scope.
        /// </summary>
        AvailabilityInformationDto ScopeState { get; }

        /// <summary>
        /// Gets the availability of operations in the sequence editor.
        /// </summary>
        AvailabilityInformationDto SequenceEditorAllowOperationState { get; }

        /// <summary>
        /// Gets the availability of the sequence tracer.
        /// </summary>
        AvailabilityInformationDto SequenceTracerState { get; }

        /// <summary>
        /// Gets the availability of the status.
        /// </summary>
        AvailabilityInformationDto StatusState { get; }

        /// <summary>
        /// Gets the availability of the support file export.
        /// </summary>
        AvailabilityInformationDto SupportFileExportState { get; }

        /// <summary>
        /// Gets the availability of the system identification.
        /// </summary>
        AvailabilityInformationDto SystemIdentificationState { get; }

        /// <summary>
        /// Gets the availability of the DC/DC test.
        /// </summary>
        AvailabilityInformationDto TestDcDcState { get; }
    }
}
