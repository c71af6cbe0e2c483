/*
 * Reads and writes the connected device's AC grid modes and classifies how the preset mode fits
 * with what the device supports. RefreshService is the entry point: it caches the active,
 * supported and preset modes, the voltage-adjusted flag and the compatibility state in the public
 * properties. It also subscribes to a 1 Hz monitoring value item, so a change in the active mode
 * raises ActiveAcGridModeChangedEvent. Every device read looks up the connected device again. A
 * missing device or a ValueItemException falls back to Legacy or false, and the exception message
 * is logged.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using System;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.Common.DeviceControl.CommonSystem;

namespace Ixmeto.G5.ApplicationLogic.AcGridSettings
{
    public class AcGridGeneralService : IAcGridGeneralService, IDisposable
    {
        /// <summary>
        /// Set by QueryVoltageAdjusted during RefreshService and read by EvaluateModeCompatibility,
        /// so compatibility results reflect the flag from the last refresh (false before any
        /// refresh).
        /// </summary>
        private bool _isVoltageAdjusted;
        /// <summary>
        /// Fixed to 0 by the constructor and passed to every device read, write and value item
        /// request.
        /// </summary>
        private byte CallerId
        {
            get;
            set;
        }

        public bool IsExtendedMode
        {
            get
            {
                return ActiveAcGridMode == AcGridMode.Extended;
            }
        }

        public bool IsAcGridExtendedModeSupported
        {
            get
            {
                return SupportedAcGridMode == AcGridMode.Extended;
            }
        }

        public AcGridMode ActiveAcGridMode { get; private set; }

        public AcGridMode SupportedAcGridMode { get; private set; }

        public AcGridMode PresetAcGridMode { get; private set; }

        public GridModeCompatibilityState GridModeCompatibilityState { get; private set; }

        private ISystem System
        {
            get;
            set;
        }

        /// <summary>
        /// Evaluated on each access, so AcGridGeneral and AcGridGeneralMonitoring follow the
        /// currently connected device and yield null when System or the device is null.
        /// </summary>
        private IDevice GetConnectedDevice
        {
            get
            {
                return System?.GetConnectedDevice();
            }
        }

        private IAcGridGeneral AcGridGeneral
        {
            get
            {
                return GetConnectedDevice? .AcGridGeneral;
            }
        }

        private IAcGridGeneralMonitoring AcGridGeneralMonitoring
        {
            get
            {
                return GetConnectedDevice? .AcGridGeneralMonitoring;
            }
        }

        private ILogging _logger { get; set; }

        private IoItemUpdateFrequencyT UpdateFrequency { get; } = IoItemUpdateFrequencyT.E1Hz;

        private ValueItem16Bit _activeAcGridModeMonitoringValueItem16Bit;
        /// <summary>
        /// The setter detaches the handler from the previous item before storing the new one and
        /// subscribing to it, so reassigning never leaves two subscriptions.
        /// </summary>
        private ValueItem16Bit ActiveAcGridModeMonitoringValueItem16Bit
        {
            get
            {
                return _activeAcGridModeMonitoringValueItem16Bit;
            }
            set
            {
                if (_activeAcGridModeMonitoringValueItem16Bit is not null)
                {
                    _activeAcGridModeMonitoringValueItem16Bit.ValueItemChangedEvent -= this.ActiveAcGridModeChangedHandler;
                }

                value?.Update();
                _activeAcGridModeMonitoringValueItem16Bit = value;

                if (_activeAcGridModeMonitoringValueItem16Bit is not null)
                {
                    _activeAcGridModeMonitoringValueItem16Bit.Update();
                    _activeAcGridModeMonitoringValueItem16Bit.ValueItemChangedEvent += this.ActiveAcGridModeChangedHandler;
                }
            }
        }

        private bool _disposed;

        public event EventHandler ActiveAcGridModeChangedEvent;

        /// <summary>
        /// Throws ArgumentNullException when either wrapper, the CommonSystem or the Logger is
        /// null; the explicit cast to ISystem throws InvalidCastException if CommonSystem is not
        /// one.
        /// </summary>
        public AcGridGeneralService(ICommonSystemWrapper commonSystemWrapper, ILoggingWrapper loggingWrapper)
        {
            CallerId = 0;

            if (commonSystemWrapper == null)
            {
                throw new ArgumentNullException(nameof(commonSystemWrapper));
            }

            System = (ISystem)commonSystemWrapper.CommonSystem ?? throw new ArgumentNullException(nameof(commonSystemWrapper.CommonSystem));

            if (loggingWrapper == null)
            {
                throw new ArgumentNullException(nameof(loggingWrapper));
            }

            _logger = loggingWrapper.Logger ?? throw new ArgumentNullException(nameof(loggingWrapper));
        }

        /// <summary>
        /// Reads the device directly and does not update the cached ActiveAcGridMode property.
        /// </summary>
        public AcGridMode QueryActiveAcGridMode()
        {
            var result = AcGridMode.Legacy;
            try
            {
                result = AcGridGeneral?.GetActiveAcGridMode(CallerId) ?? AcGridMode.Legacy;
            }
            catch (ValueItemException exception)
            {
                _logger.LogError(exception.Message);
            }
            return result;
        }

        public bool QueryExtendedMode()
        {
            var result = false;
            try
            {
                result = QueryActiveAcGridMode() == AcGridMode.Extended;
            }
            catch (ValueItemException exception)
            {
                _logger?.LogError(exception.Message);
            }
            return result;
        }

        public AcGridMode QueryPresetAcGridMode()
        {
            var result = AcGridMode.Legacy;
            try
            {
                result = AcGridGeneral?.GetPresetAcGridMode(CallerId) ?? AcGridMode.Legacy;
            }
            catch (ValueItemException exception)
            {
                _logger.LogError(exception.Message);
            }
            return result;
        }

        /// <summary>
        /// Without a connected device this does nothing. It does not refresh PresetAcGridMode or
        /// GridModeCompatibilityState, so call RefreshService to see the effect.
        /// </summary>
        public void SetPresetAcGridMode(AcGridMode acGridMode)
        {
            try
            {
                AcGridGeneral?.SetPresetAcGridMode(acGridMode,CallerId);
            }
            catch (ValueItemException exception)
            {
                _logger.LogError(exception.Message);
            }

        }

        /// <summary>
        /// Explicit combinations, checked in order: Legacy/Legacy gives Legacy, and Legacy preset
        /// with Extended support gives ExtendedModeAvailable. Extended/Extended gives Extended only
        /// when the voltage is adjusted. Extended preset with Legacy support gives Incompatible if
        /// adjusted and DeviceLimited if not. Any other case, such as Extended/Extended with the
        /// voltage not adjusted, falls through to Legacy.
        /// </summary>
        internal GridModeCompatibilityState EvaluateModeCompatibility(AcGridMode presetAcGridMode, AcGridMode supportedAcGridMode)
        {
            //Legacy
            if ((presetAcGridMode == AcGridMode.Legacy) &&
                (supportedAcGridMode == AcGridMode.Legacy))
            {
                return GridModeCompatibilityState.Legacy;
            }

            //Extended
            if ((presetAcGridMode == AcGridMode.Extended) &&
                (supportedAcGridMode == AcGridMode.Extended) &&
                (_isVoltageAdjusted == true))
            {
                return GridModeCompatibilityState.Extended;
            }

            //Extended supported, not set
            if ((presetAcGridMode == AcGridMode.Legacy) &&
                (supportedAcGridMode == AcGridMode.Extended))
            {
                return GridModeCompatibilityState.ExtendedModeAvailable;
            }

            //Incompatible
            if ((presetAcGridMode == AcGridMode.Extended) &&
                (supportedAcGridMode == AcGridMode.Legacy) &&
                (_isVoltageAdjusted == true))
            {
                return GridModeCompatibilityState.Incompatible;
            }

            //Device limited
            if ((presetAcGridMode == AcGridMode.Extended) &&
                (supportedAcGridMode == AcGridMode.Legacy) &&
                (_isVoltageAdjusted == false))
            {
                return GridModeCompatibilityState.DeviceLimited;
            }

            return GridModeCompatibilityState.Legacy;
        }

        /// <summary>
        /// Reads preset and supported modes fresh from the device but uses the cached voltage flag,
        /// and stores nothing in the public properties.
        /// </summary>
        public GridModeCompatibilityState EvaluateModeCompatibility()
        {
            var presetAcGridMode = QueryPresetAcGridMode();
            var supportedAcGridMode = QuerySupportedAcGridMode();
            return EvaluateModeCompatibility(presetAcGridMode, supportedAcGridMode);
        }
        
        private AcGridMode QuerySupportedAcGridMode()
        {
            try
            {
                return AcGridGeneral?.GetSupportedAcGridMode(CallerId) ?? AcGridMode.Legacy;
            }
            catch (ValueItemException exception)
            {
                _logger.LogError(exception.Message);
                return AcGridMode.Legacy;
            }
        }

        /// <summary>
        /// The order matters: the handler is released and the monitoring item fetched again before
        /// the modes are read. _isVoltageAdjusted must be written before the compatibility
        /// evaluation because EvaluateModeCompatibility reads that field rather than a parameter.
        /// </summary>
        public void RefreshService()
        {
            ReleaseHandler();
            GetAcGridGeneralMonitoringValueItem(AcGridGeneralMonitoring);
            ActiveAcGridMode = QueryActiveAcGridMode();
            SupportedAcGridMode = QuerySupportedAcGridMode();
            PresetAcGridMode = QueryPresetAcGridMode();
            _isVoltageAdjusted = QueryVoltageAdjusted(ActiveAcGridMode);
            GridModeCompatibilityState = EvaluateModeCompatibility(PresetAcGridMode,SupportedAcGridMode);
        }

        /// <summary>
        /// Yields false when the system is not connected or the read throws. The result is written
        /// to the field as well as returned.
        /// </summary>
        private bool QueryVoltageAdjusted(AcGridMode activeAcGridMode)
        {
            try
            {
                _isVoltageAdjusted = System.IsConnected && System.ActualControlValues.IsAcInputVoltageAdjusted(CallerId);
            }
            catch (ValueItemException exception)
            {
                _isVoltageAdjusted = false;
                _logger.LogError(exception.Message);
            }
            return _isVoltageAdjusted;
        }

        /// <summary>
        /// The item is requested at UpdateFrequency (1 Hz) and stored only when the request
        /// succeeds and returns a ValueItem16Bit. Otherwise the previously stored item stays in
        /// place, unsubscribed after ReleaseHandler.
        /// </summary>
        private void GetAcGridGeneralMonitoringValueItem(IAcGridGeneralMonitoring acGridGeneralMonitoring)
        {
            if (acGridGeneralMonitoring != null)
            {
                var valueItemResult = ValueItemArranger.GetItem(acGridGeneralMonitoring.GetActiveAcGridModeValueItem, UpdateFrequency, CallerId);

                if (valueItemResult.Success)
                {
                    if (valueItemResult.ValueItem is ValueItem16Bit valueItemUnsignedInteger16Bit)
                    {
                        ActiveAcGridModeMonitoringValueItem16Bit = valueItemUnsignedInteger16Bit;
                    }
                }
            }
        }

        /// <summary>
        /// Only unsubscribes; the item reference is kept, and a later RefreshService subscribes
        /// again through the property setter.
        /// </summary>
        public void ReleaseHandler()
        {
            if (_activeAcGridModeMonitoringValueItem16Bit is not null)
            {
                _activeAcGridModeMonitoringValueItem16Bit.ValueItemChangedEvent -= this.ActiveAcGridModeChangedHandler;
            }
        }

        /// <summary>
        /// Forwards the change with this service as sender and empty arguments, dropping the value
        /// item's own sender and arguments.
        /// </summary>
        private void ActiveAcGridModeChangedHandler(object sender, EventArgs e)
        {
            ActiveAcGridModeChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call does any work. The finalizer path skips ReleaseHandler because other
        /// managed objects must not be touched during finalization.
        /// </summary>
        private void Dispose(bool calledFromDispose)
        {
            if (!_disposed)
            {
                if (calledFromDispose)
                {
                    ReleaseHandler();
                }
                _disposed = true;
            }
        }

        ~AcGridGeneralService()
        {
            Dispose(false);
        }
    }
}
