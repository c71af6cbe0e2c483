/*
 * Computes, for each feature of the connected device's user interface, a four-flag availability
 * record (available, enabled, read-only, supported by firmware) from a cached snapshot of device
 * type, role, connection, user level, product type and active-interface access mode. The
 * constructor fills that snapshot. It is refreshed when the system reports a change, when the
 * user-level or licensing managers call back into this observer, and when the subscribed 1 Hz
 * device values for access mode, active id or system state change. Each refresh raises
 * AvailabilityInformationChangedEvent with one flag set to say what changed, so listeners can
 * re-read the state properties, which are recomputed on every get. Dispose detaches the service
 * from the system, the user-level manager and the value items.
 */
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.ActiveInterface;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.ApplicationLogic.UserLevels;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.AvailabilityInformation
{
    /// <summary>
    /// Registers itself as a user-level observer and as a licensing-options observer, so those
    /// managers call UpdateUserLevelInformation and UpdateLicensingOptionsInformation on it. The
    /// state getters only read cached fields and call no device I/O of their own, except
    /// CanMpConfigurationState, which queries the option cards, and
    /// SequenceEditorAllowOperationState, which queries the licence manager.
    /// </summary>
    public class AvailabilityInformationService : IAvailabilityInformationService, IUserLevelObserver, ILicensingOptionsObserver, IDisposable
    {
        /// <summary>
        /// Positive members are matched to the device's reported access mode by integer value in
        /// DoUpdateActiveInterfaceState. Negative members are set locally when no usable mode can
        /// be read. The unnamed value 0 is what InternalAccessMode holds until a mode is first
        /// assigned.
        /// </summary>
        private enum InternalActiveInterfaceAccessMode : int
        {
            Multi = 3,
            SingleAndHasActiveInterface = 1,
            LockedAndHasActiveInterface = 2,
            ReadOnly = -1,
            NotConnected = -2,
            NotSupported = -3
        }

        private readonly Version _activeInterfaceSupportedVersion = new Version(1, 12, 0, 1);
        private Version _actualControllerBoardDspFirmwareVersion = new Version(0, 0, 0, 0);
        /// <summary>
        /// The same name is used to add and remove the subscription on every value item, so both
        /// sides must use this field for RemoveSubscriber in Dispose to match AddSubscriber.
        /// </summary>
        private readonly string _subscriberName = "AvailabilityInformationService";
        /// <summary>
        /// The three value items stay null until the matching Update method subscribes them on a
        /// connected Performance device. Every use of them checks for null first.
        /// </summary>
        private ValueItem16Bit _accessModeValueItem16Bit;
        private ValueItem16Bit _activeIdValueItem16Bit;
        private ValueItem16Bit _systemStateValueItem16Bit;
        /// <summary>
        /// Makes a second Dispose call a no-op.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// All three device value items are requested at this one rate, which bounds how often the
        /// change handlers can fire.
        /// </summary>
        private IoItemUpdateFrequencyT UpdateFrequency { get { return IoItemUpdateFrequencyT.E1Hz; } }

        private ISystem System { get; }
        private IUserLevelsManager UserLevelsManager { get; }
        private IActiveInterfaceService ActiveInterfaceService { get; }
        private ILicensingOptionsManager LicensingOptionsManager { get; }

        public event AvailabilityInformationChangedHandler AvailabilityInformationChangedEvent;

        public string UserLevelObserverIdentifier { get; set; }

        public string LicensingOptionsObserverIdentifier { get; set; }

        /// <summary>
        /// These snapshot properties are written only by the Update methods, so a getter reflects
        /// the last notification received, not a live read of the device.
        /// </summary>
        public G5DeviceType DeviceType { get; private set; }

        public Ixmeto.Common.DeviceControl.Role Role { get; private set; }

        public bool Connected { get; private set; }

        public UserLevelType UserLevel { get; private set; }

        public G5State SystemState { get; private set; }

        public ProductTypeInternal ProductType { get; private set; }

        /// <summary>
        /// True for every named mode except ReadOnly. Disconnected or unsupported states also count
        /// as having write access, so only a client that is connected and supported but lacks the
        /// interface is reported as read-only. The unnamed default 0 also yields false. Most
        /// getters below turn this into their read-only flag as visible &amp;&amp;
        /// !ActiveInterfaceWriteAccess.
        /// </summary>
        public bool ActiveInterfaceWriteAccess
        {
            get
            {
                return InternalAccessMode == InternalActiveInterfaceAccessMode.Multi ||
                    InternalAccessMode == InternalActiveInterfaceAccessMode.SingleAndHasActiveInterface ||
                    InternalAccessMode == InternalActiveInterfaceAccessMode.LockedAndHasActiveInterface ||
                    InternalAccessMode == InternalActiveInterfaceAccessMode.NotSupported ||
                    InternalAccessMode == InternalActiveInterfaceAccessMode.NotConnected;
            }
        }

        /// <summary>
        /// Set only by UpdateActiveInterfaceState and DoUpdateActiveInterfaceState, and read by
        /// ActiveInterfaceWriteAccess, ActiveInterfaceState and MultiDeviceState.
        /// </summary>
        private InternalActiveInterfaceAccessMode InternalAccessMode { get; set; }

        /// <summary>
        /// Shown only on Performance devices. Enabled only when shown and connected, never
        /// read-only. The firmware flag is false only in NotSupported, so a disconnected device
        /// (NotConnected) still reports firmware support as true.
        /// </summary>
        public AvailabilityInformationDto ActiveInterfaceState
        {
            get
            {
                bool visible;
                // Any device type other than the three listed throws NotImplementedException from
                // the getter. The same switch shape repeats in every per-device getter below, so a
                // new device type needs a case in each of them.
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = true;
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = false;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                // The constructor's third argument is the read-only flag, and it is always false
                // for this feature.
                bool enabled = false;
                bool isFirmwareSupported = InternalAccessMode != InternalActiveInterfaceAccessMode.NotSupported;

                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, isFirmwareSupported);
            }
        }
        /// <summary>
        /// Hidden on Industrial devices. Elsewhere it needs a user level at or above Factory by the
        /// enum's numeric order. Worked case: Performance, Factory, connected, mode Multi gives
        /// available, enabled, and not read-only, because write access is true. The same user and
        /// device in ReadOnly mode gives read-only true.
        /// </summary>
        public AvailabilityInformationDto AdjustCtrTc5State
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                // Despite its name, this value is passed as the read-only argument. It is true
                // only when the feature is visible and the client lacks write access.
                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Shown on all three device types, for user levels at or above Factory. Enabled
        /// additionally needs a connection. Read-only when this client has no write access.
        /// </summary>
        public AvailabilityInformationDto AdjustDcDcState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Only the available flag can be true. Enabled, read-only and firmware support are always
        /// false, so consumers only learn whether to show the entry.
        /// </summary>
        public AvailabilityInformationDto AdjustmentState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                return new AvailabilityInformationDto(visible, false, false, false);
            }
        }
        /// <summary>
        /// Shown on every device type from Advanced upward. Enabled when also connected. Read-only
        /// follows the usual visible-and-no-write-access rule.
        /// </summary>
        public AvailabilityInformationDto BoardStatusState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Visible on Performance and Unknown devices, hidden on Industrial, with no user-level
        /// gate.
        /// </summary>
        public AvailabilityInformationDto ConfigurationState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = true;
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = true;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }
                // A ReadOnly user level forces read-only even when the feature is hidden. For
                // example, Industrial plus ReadOnly yields available false but read-only true.
                // Otherwise it is read-only only when visible without write access.
                bool enabled = (UserLevel == UserLevelType.ReadOnly || (visible && (!ActiveInterfaceWriteAccess)));
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Same visibility and enabling as ConfigurationState. It is also read-only when no option
        /// slot holds a CAN card, even with full write access.
        /// </summary>
        public AvailabilityInformationDto CanMpConfigurationState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = true;
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = true;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }
                // Queried on every get, so this getter touches the connected device's option-card
                // provider. With no connected device, HasCanMpOptionCard returns false and the
                // feature becomes read-only whenever it is visible.
                var hasCanMpCard = HasCanMpOptionCard(System.GetConnectedDevice());
                bool enabled = (UserLevel == UserLevelType.ReadOnly || (visible && (!ActiveInterfaceWriteAccess || !hasCanMpCard)));
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Always available and enabled regardless of connection, device type or user level. Only
        /// the read-only flag varies, with write access.
        /// </summary>
        public AvailabilityInformationDto ConnectionManagerState
        {
            get
            {
                bool visible = true;
                bool enabled = !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Shown on every device type from Power upward. Enabled when also connected. Read-only
        /// without write access.
        /// </summary>
        public AvailabilityInformationDto ControlState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }
                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Always available and enabled, like ConnectionManagerState, and it passes the literal
        /// true rather than the visible variable for the enabled flag.
        /// </summary>
        public AvailabilityInformationDto DeviceStateState
        {
            get
            {
                bool visible = true;
                bool enabled = !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, true, enabled, false);
            }
        }
        /// <summary>
        /// Visible from Advanced upward on all device types. Enabled only while connected. Never
        /// read-only.
        /// </summary>
        public AvailabilityInformationDto DcDcScopeState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && Connected);
                return new AvailabilityInformationDto(visible, enabled, false, false);
            }
        }
        /// <summary>
        /// Like AdjustmentState, only the available flag carries information. It is gated at
        /// Factory on all device types.
        /// </summary>
        public AvailabilityInformationDto ExpertState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                return new AvailabilityInformationDto(visible, false, false, false);
            }
        }
        /// <summary>
        /// Visibility already folds in connection and write access. Enabled simply mirrors
        /// visibility, read-only stays false and firmware support is reported as false.
        /// </summary>
        public AvailabilityInformationDto FirmwareUpdateState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            // Requires write access, so in ReadOnly mode this is hidden rather
                            // than shown read-only. Performance needs Advanced, Industrial
                            // needs Factory, and an unknown device never shows it.
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced && Connected && ActiveInterfaceWriteAccess);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory && Connected && ActiveInterfaceWriteAccess);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = false;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = visible;
                bool isFirmwareSupported = false;

                return new AvailabilityInformationDto(visible, enabled, false, isFirmwareSupported);
            }
        }
        /// <summary>
        /// Hidden on Industrial and gated at Power elsewhere. Unlike most features, enabled equals
        /// visible and does not depend on Connected.
        /// </summary>
        public AvailabilityInformationDto FunctionGeneratorState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = visible && !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Always available and enabled. Read-only tracks the lack of write access.
        /// </summary>
        public AvailabilityInformationDto HardwareToolbarState
        {
            get
            {
                bool visible = true;
                bool enabled = !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Always available. Enabled follows Connected directly, and read-only tracks the lack of
        /// write access even when disconnected.
        /// </summary>
        public AvailabilityInformationDto IncidentsState
        {
            get
            {
                bool visible = true;
                bool enabled = !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, Connected, enabled, false);
            }
        }
        /// <summary>
        /// Visible on Performance and Unknown devices without a user-level gate.
        /// </summary>
        public AvailabilityInformationDto InputOutputConfigurationState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = true;
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = true;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }
                // ProductType comes from UpdateLicensingOptionsInformation, so on a connected
                // device without the ImpedanceProfileAnalyser licence this is disabled even though
                // visible. Worked case: Performance device, connected, licence present, mode
                // ReadOnly gives enabled true and read-only true.
                bool enabled = visible && Connected && ProductType == ProductTypeInternal.Performance;

                return new AvailabilityInformationDto(visible, enabled, enabled && !ActiveInterfaceWriteAccess, false);
            }
        }
        /// <summary>
        /// Disconnected always hides it. When connected, only a Performance device shows it.
        /// Enabled mirrors visibility, and read-only applies without write access.
        /// </summary>
        public AvailabilityInformationDto LicensingState
        {
            get
            {
                bool visible = false;
                if (Connected)
                {
                    visible = DeviceType == G5DeviceType.G5_Performance;
                }
                bool enabled = visible && !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Same rule set as ConfigurationState: a ReadOnly user level forces read-only even on a
        /// hidden Industrial entry.
        /// </summary>
        public AvailabilityInformationDto LoadProtectState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = true;
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = true;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }
                bool enabled = UserLevel == UserLevelType.ReadOnly || (visible && (!ActiveInterfaceWriteAccess));
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }

        /// <summary>
        /// Hidden on Industrial. Gated at Power elsewhere. Enabled requires a connection. Never
        /// read-only.
        /// </summary>
        public AvailabilityInformationDto MainScopeState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && Connected);
                return new AvailabilityInformationDto(visible, enabled, false, false);
            }
        }
        /// <summary>
        /// The four manual-control getters share one pattern: hidden on Industrial, gated at
        /// Factory elsewhere, enabled when also connected. This one and the two digital-IO ones
        /// report read-only when the client lacks write access.
        /// </summary>
        public AvailabilityInformationDto ManualControlAnalogInOutState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Same pattern as ManualControlAnalogInOutState, for the first digital input/output group.
        /// </summary>
        public AvailabilityInformationDto ManualControlDigInOut1State
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible =((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Same pattern as ManualControlAnalogInOutState, for the second digital input/output
        /// group.
        /// </summary>
        public AvailabilityInformationDto ManualControlDigInOut2State
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Parent entry of the manual-control group. Like AdjustmentState, it reports only whether
        /// it is available.
        /// </summary>
        public AvailabilityInformationDto ManualControlState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                return new AvailabilityInformationDto(visible, false, false, false);
            }
        }
        /// <summary>
        /// Visible and enabled only while connected to a Performance device. Worked case: Advanced
        /// user, connected Performance device, mode Multi gives read-only false. The same user in
        /// NotSupported mode gives read-only true, and a user below Advanced stays writable in
        /// either mode.
        /// </summary>
        public AvailabilityInformationDto MultiDeviceState
        {
            get
            {
                bool visible = Connected && DeviceType == G5DeviceType.G5_Performance;
                // This initial value is overwritten below once readOnly is known. Enabled and
                // read-only are then both derived from it.
                bool enabled =  visible;
                // Read-only here depends on the user level and the mode, not on
                // ActiveInterfaceWriteAccess. Advanced or higher is read-only under
                // NotSupported or LockedAndHasActiveInterface; lower levels never are.
                bool readOnly = (int)UserLevel >= (int)UserLevelType.Advanced &&
                    (InternalAccessMode == InternalActiveInterfaceAccessMode.NotSupported || InternalAccessMode == InternalActiveInterfaceAccessMode.LockedAndHasActiveInterface);

                enabled = (visible && (!readOnly));
                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Needs a connection, the Master role and a Performance device. A disconnected device or a
        /// Slave role, which is also the fallback when no device is connected, hides it.
        /// </summary>
        public AvailabilityInformationDto ParameterSetConfigurationState
        {
            get
            {
                bool visible = false;
                if (Connected)
                {
                    visible = Role == Ixmeto.Common.DeviceControl.Role.Master && DeviceType == G5DeviceType.G5_Performance;
                }
                bool enabled = visible && !ActiveInterfaceWriteAccess;

                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Gated at Factory on every device type. Enabled when connected. Read-only without write
        /// access.
        /// </summary>
        public AvailabilityInformationDto ParameterState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Shown only on a connected Performance device at Advanced or above. Enabled mirrors
        /// visibility.
        /// </summary>
        public AvailabilityInformationDto RestoreFactorySettingsState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced) && Connected;
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = false;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = visible && !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Availability alone, gated at Power on all device types. The remaining flags are always
        /// false.
        /// </summary>
        public AvailabilityInformationDto ScopeState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                return new AvailabilityInformationDto(visible, false, false, false);
            }
        }
        /// <summary>
        /// Visibility depends only on the SqsEditorPlugin licence, which is re-checked on each get,
        /// not on device type or user level. Enabled follows Connected.
        /// </summary>
        public AvailabilityInformationDto SequenceEditorAllowOperationState
        {
            get
            {
                bool visible = LicensingOptionsManager.CheckIfLicenseIsValid(Common.LicenseOption.SqsEditorPlugin);

                var firstSqeFirmwareVersion = new Version(1, 14, 40, 0);

                bool isFirmwareSupported = _actualControllerBoardDspFirmwareVersion >= firstSqeFirmwareVersion;

                return new AvailabilityInformationDto(functionalityAvailable: visible, functionalityEnabled: Connected, functionalityReadOnly: false, functionalityIsSupportedByFirmware: isFirmwareSupported);
            }
        }
        /// <summary>
        /// Visible from Power upward on any device type. Always reported read-only. Enabled needs a
        /// connection, the Master role and a Performance device together.
        /// </summary>
        public AvailabilityInformationDto SequenceTracerState
        {
            get
            {
                bool visible = ((int)UserLevel >= (int)UserLevelType.Power);
                bool enabled;
                bool readOnly = true;

                enabled = visible && Connected && Role == Ixmeto.Common.DeviceControl.Role.Master && DeviceType == G5DeviceType.G5_Performance;

                return new AvailabilityInformationDto(visible, enabled, readOnly, false);
            }
        }
        /// <summary>
        /// Hidden on Industrial. Gated at Power elsewhere. Enabled when connected. Read-only
        /// without write access.
        /// </summary>
        public AvailabilityInformationDto StatusState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Power);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Disconnected shows it on any device type, because visible starts true. Once connected,
        /// only Performance devices keep it visible. No other flag is ever set.
        /// </summary>
        public AvailabilityInformationDto SupportFileExportState
        {
            get
            {
                bool visible = true;
                if (Connected)
                {
                    visible = DeviceType == G5DeviceType.G5_Performance;
                }
                return new AvailabilityInformationDto(visible, false, false, false);
            }
        }
        /// <summary>
        /// Shown only on a connected Performance device at Advanced or above. Enabled mirrors
        /// visibility. Read-only without write access.
        /// </summary>
        public AvailabilityInformationDto SystemIdentificationState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Advanced && Connected);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = false;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = visible && !ActiveInterfaceWriteAccess;
                return new AvailabilityInformationDto(visible, visible, enabled, false);
            }
        }
        /// <summary>
        /// Gated at Factory on every device type. Enabled when connected. Read-only without write
        /// access.
        /// </summary>
        public AvailabilityInformationDto TestDcDcState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = ((int)UserLevel >= (int)UserLevelType.Factory);
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }

                bool enabled = (visible && !ActiveInterfaceWriteAccess);
                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }
        /// <summary>
        /// Starts with the ConfigurationState rules, then hides the entry for the Slave role.
        /// </summary>
        public AvailabilityInformationDto AcGridSettingsState
        {
            get
            {
                bool visible;
                switch (DeviceType)
                {
                    case G5DeviceType.G5_Performance:
                        {
                            visible = true;
                            break;
                        }
                    case G5DeviceType.G5_Industrial:
                        {
                            visible = false;
                            break;
                        }
                    case G5DeviceType.Unknown:
                        {
                            visible = true;
                            break;
                        }
                    default:
                        {
                            throw new NotImplementedException();
                        }
                }
                // Read-only is computed from the pre-override visibility. So a Slave on a
                // Performance device without write access still reports read-only true while
                // available and enabled come out false.
                bool enabled = UserLevel == UserLevelType.ReadOnly || (visible && (!ActiveInterfaceWriteAccess));

                // Disable for clients to avoid pop up 
                if (Role == Ixmeto.Common.DeviceControl.Role.Slave)
                {
                    // Because enabled is passed as visible && Connected, hiding the entry also
                    // disables it.
                    visible = false;
                }


                return new AvailabilityInformationDto(visible, (visible && Connected), enabled, false);
            }
        }

        /// <summary>
        /// Argument checks run in parameter order, so the first null argument determines which
        /// exception is thrown. The snapshot is filled before observers and the system handler are
        /// attached, so the getters have values before the first callback can run.
        /// </summary>
        public AvailabilityInformationService(ICommonSystemWrapper commonSystemWrapper, IUserLevelsManager userLevelsManager, IActiveInterfaceService activeInterfaceService, ILicensingOptionsManager licensingOptionsManager)
        {
            if (commonSystemWrapper == null)
            {
                throw new ArgumentNullException("commonSystemWrapper");
            }
            // The explicit cast throws InvalidCastException if CommonSystem is not an ISystem. A
            // null CommonSystem is reported as ArgumentException, not ArgumentNullException.
            System = (ISystem)commonSystemWrapper.CommonSystem ?? throw new ArgumentException("Property 'CommonSystem' of argument commonSystemWrapper should not be null.");
            UserLevelsManager = userLevelsManager ?? throw new ArgumentNullException("userLevelsManager");
            ActiveInterfaceService = activeInterfaceService ?? throw new ArgumentNullException("activeInterfaceService");
            LicensingOptionsManager = licensingOptionsManager ?? throw new ArgumentNullException("licensingOptionsManager");

            // ProductType is not set here. It keeps its default until the first system-change
            // event or licensing callback runs UpdateLicensingOptionsInformation.
            UpdateSystemDependentProperties();
            UpdateUserLevel();

            UserLevelsManager.AttachUserLevelObserver(this);
            LicensingOptionsManager.AttachLicensingOptionsObserver(this);
            System.OnSystemChanged += OnSystemChangedHandler;
        }

        /// <summary>
        /// DeviceType and Connected are assigned before UpdateActiveInterfaceState and
        /// UpdateSystemState run, because both read DeviceType to decide whether to subscribe.
        /// </summary>
        private void UpdateSystemDependentProperties()
        {
            DeviceType = System.TopConIo.DeviceType;
            // With no connected device the role falls back to Slave. That hides
            // ParameterSetConfigurationState and AcGridSettingsState and stops SequenceTracerState
            // from being enabled.
            Role = System.GetConnectedDevice()?.Role ?? Ixmeto.Common.DeviceControl.Role.Slave;
            Connected = System.IsConnected;
            UpdateActiveInterfaceState();
            UpdateSystemState();
        }

        /// <summary>
        /// The user level is read from the manager's current configuration, not from any callback
        /// argument.
        /// </summary>
        private void UpdateUserLevel()
        {
            UserLevel = UserLevelsManager.CurrentUserLevelConfiguration.UserLevelType;
        }

        /// <summary>
        /// Refreshes the snapshot, then re-derives ProductType because Connected may have flipped.
        /// That call can raise its own product-type event before the system-change event below.
        /// </summary>
        private void OnSystemChangedHandler(ICommonSystem system)
        {
            UpdateSystemDependentProperties();
            // The licence list argument is never read by UpdateLicensingOptionsInformation, so
            // passing null only triggers the re-evaluation.
            UpdateLicensingOptionsInformation(null);
            // Only the first flag is set, which is the flag this service uses for system changes.
            // The second flag is used for access mode, the third for user level, the fourth for
            // system state and the fifth for product type.
            AvailabilityInformationChangedEvent?.Invoke(this, new AvailabilityInformationEventArgs(true, false, false, false, false));
        }

        /// <summary>
        /// Decides the access mode in three tiers. It is NotConnected unless a Performance device
        /// is connected. It is NotSupported unless the DSP firmware meets the minimum and both
        /// monitoring objects exist. Otherwise the mode is read from the device.
        /// </summary>
        private void UpdateActiveInterfaceState()
        {
            // The device is fetched once and reused for the controller-board read, so all checks
            // below apply to the same instance.
            IDevice connectedDevice = System.GetConnectedDevice();
            bool isFirmwareSupported = false;

            if (!System.IsConnected || connectedDevice == null || DeviceType != G5DeviceType.G5_Performance)
            {
                InternalAccessMode = InternalActiveInterfaceAccessMode.NotConnected;
                return;
            }

            // Update actual controller board DSP firmware version
            IControllerBoard controllerBoard = connectedDevice.GetControllerBoard();
            // A missing controller board, or firmware versions not exposed through
            // IControllerBoardFirmwareVersions, leaves isFirmwareSupported false. That ends in
            // NotSupported and leaves the cached DSP version unchanged.
            if (controllerBoard != null)
            {
                if (controllerBoard.FirmwareVersions is IControllerBoardFirmwareVersions controllerBoardFirmwareVersions)
                {
                    _actualControllerBoardDspFirmwareVersion = controllerBoardFirmwareVersions.GetDspFirmwareVersion((byte)ProcessorCoreUnitType.Controller);
                    isFirmwareSupported = _actualControllerBoardDspFirmwareVersion >= _activeInterfaceSupportedVersion;
                }
            }

            var activeInterfaceControlMonitoring = System.ActiveInterfaceControlMonitoring;
            var activeInterfaceInformationMonitoring = System.ActiveInterfaceInformationMonitoring;

            // Both monitoring objects are needed because the access-mode and active-id items are
            // both taken from the control monitoring, while the system requires the information
            // monitoring too.
            if (isFirmwareSupported && activeInterfaceControlMonitoring != null && activeInterfaceInformationMonitoring != null)
            {
                // Subscribe to value items
                ReleaseValueItemChangedEvents();
                // Releasing first means that a repeated system change re-registers the handlers
                // without doubling them. It also detaches the system-state handler, which
                // RegisterValueItemChangedEvents then re-attaches.
                _accessModeValueItem16Bit = ValueItemArranger.GetValueItem(activeInterfaceControlMonitoring.GetAccessModeValueItem, UpdateFrequency, x => x.AddSubscriber(_subscriberName));
                _activeIdValueItem16Bit = ValueItemArranger.GetValueItem(activeInterfaceControlMonitoring.GetActiveIdValueItem, UpdateFrequency, x => x.AddSubscriber(_subscriberName));
                RegisterValueItemChangedEvents();
                // Reads the current value immediately instead of waiting for the first change
                // event.
                DoUpdateActiveInterfaceState();
            }
            else
            {
                InternalAccessMode = InternalActiveInterfaceAccessMode.NotSupported;
            }
        }

        /// <summary>
        /// On a disconnected or non-Performance device this returns early and SystemState keeps its
        /// last value; it is not reset.
        /// </summary>
        private void UpdateSystemState()
        {
            IDevice connectedDevice = System.GetConnectedDevice();

            if (!System.IsConnected || connectedDevice == null || DeviceType != G5DeviceType.G5_Performance)
            {
                return;
            }

            var systemStateMonitoring = System.SystemStateMonitoring;

            if (systemStateMonitoring != null)
            {
                // Subscribe to value items
                ReleaseValueItemChangedEvents();
                _systemStateValueItem16Bit = ValueItemArranger.GetValueItem(systemStateMonitoring.GetStateValueItem, UpdateFrequency, x => x.AddSubscriber(_subscriberName));
                RegisterValueItemChangedEvents();
                DoUpdateSystemState();
            }
        }

        /// <summary>
        /// If the access-mode item is null or its value does not parse, InternalAccessMode is left
        /// unchanged. After the constructor that can still be the unnamed default 0.
        /// </summary>
        private void DoUpdateActiveInterfaceState()
        {
            if (_accessModeValueItem16Bit != null && ((int)_accessModeValueItem16Bit.SignedValue).TryParseEnum(out ActiveInterfaceAccessMode accessMode))
            {
                // Multi yields Multi whether or not this client holds the active
                // interface.
                if (accessMode == ActiveInterfaceAccessMode.Multi)
                {
                    InternalAccessMode = InternalActiveInterfaceAccessMode.Multi;
                }
                else if (ActiveInterfaceService.HasActiveInterface() && ((int)accessMode).TryParseEnum(out InternalActiveInterfaceAccessMode internalAccessMode))
                {
                    InternalAccessMode = internalAccessMode;
                }
                else
                {
                    // Worked case: the device reports a non-Multi mode and this client does not
                    // hold the active interface, so ActiveInterfaceWriteAccess becomes false and
                    // most features turn read-only.
                    InternalAccessMode = InternalActiveInterfaceAccessMode.ReadOnly;
                }
            }
        }

        /// <summary>
        /// A value that does not parse as G5State is ignored, and the previous SystemState stays.
        /// </summary>
        private void DoUpdateSystemState()
        {
            if (_systemStateValueItem16Bit != null && ((int)_systemStateValueItem16Bit.SignedValue).TryParseEnum(out G5State state))
            {
                SystemState = state;
            }
        }

        /// <summary>
        /// Raises the access-mode flag after re-evaluating, so listeners see the updated
        /// InternalAccessMode.
        /// </summary>
        private void AccessModeChangedHandler(object sender, EventArgs e)
        {
            DoUpdateActiveInterfaceState();
            AvailabilityInformationChangedEvent?.Invoke(this, new AvailabilityInformationEventArgs(false, true, false, false, false));
        }

        /// <summary>
        /// The active id value itself is never read. Its change only re-runs the access-mode
        /// evaluation, including the HasActiveInterface query, and raises the same access-mode
        /// flag.
        /// </summary>
        private void ActiveIdChangedHandler(object sender, EventArgs e)
        {
            DoUpdateActiveInterfaceState();
            AvailabilityInformationChangedEvent?.Invoke(this, new AvailabilityInformationEventArgs(false, true, false, false, false));
        }

        /// <summary>
        /// Raises only the system-state flag. None of the availability getters read SystemState, so
        /// this event updates the exposed state property alone.
        /// </summary>
        private void SystemStateChangedHandler(object sender, EventArgs e)
        {
            DoUpdateSystemState();
            AvailabilityInformationChangedEvent?.Invoke(this, new AvailabilityInformationEventArgs(false, false, false, true, false));
        }

        /// <summary>
        /// The DTO argument is ignored. The level is re-read from the manager, and the event is
        /// raised even if the level did not change.
        /// </summary>
        public void UpdateUserLevelInformation(UserLevelSelectionDto userLevelSelectionDto)
        {
            UpdateUserLevel();
            AvailabilityInformationChangedEvent?.Invoke(this, new AvailabilityInformationEventArgs(false, false, true, false, false));
        }

        /// <summary>
        /// The licence list is not used. The product type is re-derived from the manager's licence
        /// check, and an event is raised only when the value actually changes.
        /// </summary>
        public void UpdateLicensingOptionsInformation(List<LicensingData> activatedLicensesList)
        {
            ProductTypeInternal currentProductType = ProductType;

            // While connected, the ImpedanceProfileAnalyser licence selects Performance and its
            // absence selects Industrial. While disconnected it is always Performance.
            if (Connected)
            {
                if (LicensingOptionsManager.CheckIfLicenseIsValid(Common.LicenseOption.ImpedanceProfileAnalyser))
                {
                    ProductType = ProductTypeInternal.Performance;
                }
                else
                {
                    ProductType = ProductTypeInternal.Industrial;
                }
            }
            else
            {
                ProductType = ProductTypeInternal.Performance;
            }

            if (currentProductType != ProductType)
            {
                AvailabilityInformationChangedEvent?.Invoke(this, new AvailabilityInformationEventArgs(false, false, false, false, true));
            }
        }

        /// <summary>
        /// Attaches a handler to each item that currently exists. It must be preceded by
        /// ReleaseValueItemChangedEvents, because attaching twice would make each change run its
        /// handler twice.
        /// </summary>
        private void RegisterValueItemChangedEvents()
        {
            if (_accessModeValueItem16Bit != null)
            {
                _accessModeValueItem16Bit.ValueItemChangedEvent += AccessModeChangedHandler;
            }
            if (_activeIdValueItem16Bit != null)
            {
                _activeIdValueItem16Bit.ValueItemChangedEvent += ActiveIdChangedHandler;
            }
            if (_systemStateValueItem16Bit != null)
            {
                _systemStateValueItem16Bit.ValueItemChangedEvent += SystemStateChangedHandler;
            }
        }

        /// <summary>
        /// Detaches from whatever items the fields currently point to. The fields are not cleared,
        /// so a later Register call re-attaches to the same items.
        /// </summary>
        private void ReleaseValueItemChangedEvents()
        {
            if (_accessModeValueItem16Bit != null)
            {
                _accessModeValueItem16Bit.ValueItemChangedEvent -= AccessModeChangedHandler;
            }
            if (_activeIdValueItem16Bit != null)
            {
                _activeIdValueItem16Bit.ValueItemChangedEvent -= ActiveIdChangedHandler;
            }
            if (_systemStateValueItem16Bit != null)
            {
                _systemStateValueItem16Bit.ValueItemChangedEvent -= SystemStateChangedHandler;
            }
        }

        /// <summary>
        /// Returns true if any of option slots 1 to 3 reports a CAN card. A null device or a null
        /// provider returns false.
        /// </summary>
        private bool HasCanMpOptionCard(IDevice device)
        {
            if (device != null && device.OptionCardInformationProvider != null)
            {
                var slot1CardType = device?.OptionCardInformationProvider?.GetOptionCardInformation(OptionCardSlot.Slot1).GetCardType();
                var slot2CardType = device?.OptionCardInformationProvider?.GetOptionCardInformation(OptionCardSlot.Slot2).GetCardType();
                var slot3CardType = device?.OptionCardInformationProvider?.GetOptionCardInformation(OptionCardSlot.Slot3).GetCardType();

                // The card types are nullable results of the null-conditional chain, so a missing
                // provider compares unequal to Can and counts as no card.
                if (slot1CardType == OptionCardType.Can || slot2CardType == OptionCardType.Can || slot3CardType == OptionCardType.Can)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The flag is set after cleanup, so only the first call detaches anything. Suppressing
        /// finalization keeps the finalizer from running afterwards.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                Dispose(true);
                GC.SuppressFinalize(this);// Take object out of Finalization queue of GC:
                _disposed = true;
            }
        }

        /// <summary>
        /// Runs only if Dispose was never called. With false, Dispose(bool) does nothing, so no
        /// managed objects are touched during finalization.
        /// </summary>
        ~AvailabilityInformationService()
        {
            Dispose(false);  
        }

        /// <summary>
        /// All cleanup is managed and runs only from Dispose. It detaches from the user-level
        /// manager and the system first, then drops the change handlers, then removes this
        /// service's named subscription from each item that was ever created.
        /// </summary>
        private void Dispose(bool calledFromDispose)
        {
            if (calledFromDispose)
            {
                UserLevelsManager.DetachUserLevelObserver(this);
                System.OnSystemChanged -= OnSystemChangedHandler;
                ReleaseValueItemChangedEvents();
                _accessModeValueItem16Bit?.RemoveSubscriber(_subscriberName);
                _activeIdValueItem16Bit?.RemoveSubscriber(_subscriberName);
                _systemStateValueItem16Bit?.RemoveSubscriber(_subscriberName);
            }
        }
    }
}
