/*
 * Supplies device information for development or emulation by reading everything from the
 * G5FactorySystem singleton, and passes null as the first base-constructor argument. Each public
 * query first asks the connection manager whether a TopCon device is connected, then reads the
 * first entry of the factory system's device list. Success comes back as a bool, or as the first
 * element of a tuple whose second element falls back to a placeholder such as "n/a" or "N/A".
 * Reads from the device list and command calls sit inside try/catch blocks that log the exception
 * message and keep the failure value. DoGetTopConDeviceInfo builds a DeviceInfoModel from a device
 * component, a system-characteristics component and a licenses component, the last two made by
 * private helpers.
 */
namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers
{
    using Ixmeto.G5.Api.Devices;
    using Ixmeto.G5.Api.System;
    using Ixmeto.G5.Common;
    using Ixmeto.G5.WebAPI.Core.BrokerBase;
    using Ixmeto.G5.WebAPI.Core.Helper;
    using Ixmeto.G5.WebAPI.Core.Interfaces;
    using Ixmeto.G5.WebAPI.Core.Models;
    using Ixmeto.G5.WebAPI.TopConDeviceServices.Extensions;
    using System.Linq;

    /// <summary>
    /// For development / emulation.
    /// This Broker implements just the logics necessary
    /// </summary>
    public class DeviceInfoValueBrokerDev : DeviceInfoBrokerBase
    {
        /// <summary>
        /// Resolved on every access rather than cached, so it reflects whichever factory system
        /// instance exists at call time and is null when there is none.
        /// </summary>
        private Ixmeto.G5.Api.Commands TopConCommands
        {
            get
            {
                return G5FactorySystem.Instance?.GetCommands();
            }
        }

        /// <summary>
        /// Reads the singleton anew on each access, so the null check in GetTopConSerialNumber and
        /// the later GetDeviceList call may see different instances if Instance changes in between.
        /// </summary>
        private G5FactorySystem TopConDev
        {
            get
            {
                return G5FactorySystem.Instance;
            }
        }

        private ApplicationType AppType { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceInfoValueBrokerDev"/> class.
        /// </summary>
        public DeviceInfoValueBrokerDev(ITargetConnectionManager connectionMgr
            , IHmiModuleNetworkManager hmiModuleNetworkManager
            , ITopConDeviceNetworkManager topConDevNetworkManager
            , IOperatingSystemInfo osInfo
            , IWebApiSettings settings
            )
            : base(null, connectionMgr, hmiModuleNetworkManager, topConDevNetworkManager, osInfo, settings)
        {
            // Both branches below overwrite this, so after construction AppType is G5HMI in every
            // case.
            AppType = default;

            // determine topcon specific info
            if (settings.ModuleType == HmiWebApiSettings.HmiModuleType.Hmi)
            {
                AppType = ApplicationType.G5HMI;
            }
            else
            {
                // Unknown module types fall back to the HMI application, logged as fatal but
                // without stopping construction.
                AppType = ApplicationType.G5HMI;
                // Logged at fatal level, but construction still completes with the HMI fallback.
                Log.LogFatal(
                                $"{nameof(DeviceInfoValueBrokerDev)}.ctor: " +
                                $"{nameof(settings)} contain invalid module type {settings.ModuleType}. " +
                                "use HMI instead");
            }
        }

        /// <inheritdoc/>
        public override (bool, string) GetTopConSerialNumber()
        {
            // Failure defaults: with no connection, no factory system, an empty list or any
            // exception, the caller gets (false, "n/a").
            var result = false;
            var topConSerialNumber = "n/a";

            // Without a connection the method logs only at info level, since this is an expected
            // state rather than an error.
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                if (this.TopConDev != null)
                {
                    try
                    {
                        var deviceList = this.TopConDev?.GetDeviceList();
                        if ((deviceList != null) && (deviceList.Count > 0))
                        {
                            // Only the first device is queried; any further devices in the list
                            // are ignored here and in the other device methods.
                            var device = deviceList[0];

                            if (device != null)
                            {
                                var deviceInfo = device.GetInformation();

                                if (deviceInfo != null)
                                {
                                    // Success means device information was available; the serial
                                    // string itself is passed through unchecked.
                                    topConSerialNumber = deviceInfo.GetSerialNumber();
                                    result = true;
                                }
                                else
                                {
                                    Log.LogError($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(GetTopConSerialNumber)}: could not get serialnumber");
                                }
                            }
                            else
                            {
                                Log.LogError($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(GetTopConSerialNumber)}: could not get device info");
                            }
                        }
                        else
                        {
                            Log.LogError($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(GetTopConSerialNumber)}: could not get device");
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Catches anything thrown by GetDeviceList, GetInformation or
                        // GetSerialNumber, so a failing device call yields (false, "n/a") instead
                        // of propagating.
                        Log.LogError($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(GetTopConSerialNumber)} failed : {ex.Message}");
                    }
                }
                else
                {
                    Log.LogError($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(GetTopConSerialNumber)} could not get a command instance");
                }
            }
            else
            {
                Log.LogInfo($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(GetTopConSerialNumber)} - no connection to topcon.");
            }

            return (result, topConSerialNumber);
        }

        /// <inheritdoc/>
        public override (bool, string) GetTopConCtrFwVersion()
        {
            // Unlike the serial-number method, this one logs nothing when there is no connection
            // and simply returns (false, "N/A").
            var ctrlBoardFwVersion = "N/A";
            var result = false;

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    var deviceList = this.TopConDev.GetDeviceList();
                    if ((deviceList != null) && (deviceList.Count > 0))
                    {
                        var device = deviceList[0];

                        if (device != null)
                        {
                            var ctrlBoard = device.GetControllerBoard();

                            if (ctrlBoard != null)
                            {
                                // result is set to true as soon as a controller board exists, even
                                // if GetInformation or GetFirmwareVersion returns null; the
                                // null-conditional chain then gives a null string, so callers can
                                // receive (true, null).
                                ctrlBoardFwVersion = ctrlBoard.GetInformation()?.GetFirmwareVersion()?.ToString();
                                result = true;
                            }
                            else
                            {
                                Log.LogWarning($"{nameof(GetTopConCtrFwVersion)}: could not get controllerboard infos");
                            }
                        }
                        else
                        {
                            Log.LogWarning($"{nameof(GetTopConCtrFwVersion)}: could not get device infos");
                        }
                    }
                    else
                    {
                        Log.LogError($"{nameof(GetTopConCtrFwVersion)}: .net api returned invalid device list");
                    }
                }
                catch (System.Exception ex)
                {
                    Log.LogError($"{nameof(GetTopConCtrFwVersion)}: caught an exception {ex.Message}.");
                }
            }

            return (result, ctrlBoardFwVersion);
        }

        /// <inheritdoc/>
        public override bool StoreDeviceSettings()
        {
            // The command instance is fetched twice, once for the check and once for the call,
            // each time through the current factory singleton.
            bool result = false;
            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                if (this.TopConCommands != null)
                {
                    try
                    {
                        // result is set only after SaveSettings returns, so an exception from it
                        // leaves result false.
                        this.TopConCommands?.SaveSettings();
                        result = true;
                    }
                    catch (System.Exception ex)
                    {
                        Log.LogError($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(StoreDeviceSettings)} failed : {ex.Message}");
                    }
                }
                else
                {
                    Log.LogError($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(StoreDeviceSettings)} could not get a command instance");
                }
            }
            else
            {
                Log.LogInfo($"{nameof(DeviceInfoValueBrokerDev)}.{nameof(StoreDeviceSettings)} - no connection to topcon.");
            }

            return result;
        }

        /// <summary>
        /// The first tuple element is true on every path, including no connection and exceptions,
        /// so callers must judge success from the components present in the returned model.
        /// </summary>
        public override (bool, DeviceInfoModel) DoGetTopConDeviceInfo()
        {
            // Starts empty; with no connection the model is returned with no components at all.
            DeviceInfoModel appInfo = new DeviceInfoModel();

            if (ConnectionManager.IsConnectedToTopConDevice())
            {
                try
                {
                    // Everything from here to the device component being added is in one try
                    // block: an exception part-way through logs the message, and the partly filled
                    // device component is dropped while the system and options components are
                    // still added.
                    var deviceList = this.TopConDev.GetDeviceList();
                    if ((deviceList != null) && (deviceList.Count > 0))
                    {
                        var device = deviceList[0];

                        if (device != null)
                        {
                            var deviceInfo = device.GetInformation();

                            // Keys here are fixed display labels; the values are strings that may
                            // be null when the underlying information is missing.
                            ComponentInfo mainDevice = new ComponentInfo();
                            mainDevice.Title = "Device Info";
                            mainDevice.Infos.Add("Device Name", deviceInfo?.GetDeviceName());
                            mainDevice.Infos.Add("Serial Number", deviceInfo?.GetSerialNumber());
                            // If deviceInfo is null, the null-conditional operator skips both
                            // GetProductType and the ToVerboseString extension, so the entry value
                            // is null.
                            mainDevice.Infos.Add("Device Type", deviceInfo?.GetProductType().ToVerboseString());

                            // Without a controller board, the same six keys are filled with "N/A",
                            // so the set of controller keys stays the same whether or not the
                            // board is present.
                            var deviceCtrl = device.GetControllerBoard();
                            if (deviceCtrl != null)
                            {
                                mainDevice.Infos.Add("Ctr ID", deviceCtrl.BoardId.ToString());
                                mainDevice.Infos.Add("Ctr CPU", deviceCtrl?.GetInformation()?.GetFirmwareVersion()?.ToString());
                                mainDevice.Infos.Add("Ctr DSP", deviceCtrl?.GetInformation()?.GetDspFirmwareVersion()?.ToString());
                                mainDevice.Infos.Add("Ctr FPGA", deviceCtrl?.GetInformation()?.GetFpgaFirmwareVersion().ToString());
                                mainDevice.Infos.Add("Ctr Btldr", deviceCtrl?.GetInformation()?.GetBootLoaderVersion().ToString());
                                mainDevice.Infos.Add("Ctr Object Directory Version", deviceCtrl?.GetInformation()?.GetObjectDirectoryVersion().ToString());
                            }
                            else
                            {
                                mainDevice.Infos.Add("Ctr ID", "N/A");
                                mainDevice.Infos.Add("Ctr CPU", "N/A");
                                mainDevice.Infos.Add("Ctr DSP", "N/A");
                                mainDevice.Infos.Add("Ctr FPGA", "N/A");
                                mainDevice.Infos.Add("Ctr Btldr", "N/A");
                                mainDevice.Infos.Add("Ctr Object Directory Version", "N/A");
                            }

                            var convArray = device.GetConverterBoards();
                            if (convArray != null)
                            {
                                // One group of five entries is added per converter board, keyed by
                                // its BoardId; for example a board with BoardId 2 gives keys
                                // "DCDC-2 DSP" through "DCDC-2 Object Directory Version". An empty
                                // collection adds nothing and also skips the "DCDC-board"
                                // placeholder.
                                foreach (var deviceConv in convArray)
                                {
                                    mainDevice.Infos.Add(
                                        $"DCDC-{deviceConv.BoardId} DSP",
                                        deviceConv?.GetInformation()?.GetFirmwareVersion().ToString());
                                    mainDevice.Infos.Add(
                                        $"DCDC-{deviceConv.BoardId} FPGA",
                                        deviceConv?.GetInformation()?.GetFpgaFirmwareVersion().ToString());
                                    mainDevice.Infos.Add(
                                        $"DCDC-{deviceConv.BoardId} Btldr",
                                        deviceConv?.GetInformation()?.GetBootLoaderVersion().ToString());
                                    mainDevice.Infos.Add(
                                        $"DCDC-{deviceConv.BoardId} LUT",
                                        deviceConv?.GetInformation()?.GetLookupTableVersion().ToString());
                                    mainDevice.Infos.Add(
                                        $"DCDC-{deviceConv.BoardId} Object Directory Version",
                                        deviceConv?.GetInformation()?.GetObjectDirectoryVersion().ToString());
                                }
                            }
                            else
                            {
                                // A single placeholder entry stands in for all converter boards
                                // when the collection is null.
                                mainDevice.Infos.Add("DCDC-board", "N/A");
                            }

                            // Added only after all entries are built, so an exception above keeps
                            // this component out of the model.
                            appInfo.ComponentsInfo.Add(mainDevice);
                        }
                    }
                    else
                    {
                        Log.LogError($"{nameof(DoGetTopConDeviceInfo)}: .net api returned invalid device list");
                    }
                }
                catch (System.Exception ex)
                {
                    Log.LogError($"{nameof(DoGetTopConDeviceInfo)}: caught an exception {ex.Message}.");
                }

                // These helpers run outside the try block; GetSystemInfo always returns an
                // instance, and GetOptionsInfo catches its own exceptions.
                var systemInfo = GetSystemInfo();
                if (systemInfo != null)
                {
                    appInfo.ComponentsInfo.Add(systemInfo);
                }

                var optionsInfo = GetOptionsInfo();
                if (optionsInfo != null)
                {
                    appInfo.ComponentsInfo.Add(optionsInfo);
                }
            }

            return (true, appInfo);
        }

        /// <summary>
        /// Always returns a component titled "System"; when characteristics are unavailable it
        /// carries the title and no entries.
        /// </summary>
        private ComponentInfo GetSystemInfo()
        {
            // A missing factory system instance is treated like missing characteristics.
            var characteristics = G5FactorySystem.Instance?.GetCharacteristics();

            ComponentInfo systemInfo = new ComponentInfo();
            systemInfo.Title = "System";

            // Voltage and current are shown as reported with a unit suffix, e.g. a maximum voltage
            // of 800 becomes "800V".
            if (characteristics != null)
            {
                systemInfo.Infos.Add("Umax", $"{characteristics.GetMaximumVoltage()}V");
                systemInfo.Infos.Add("Imax", $"{characteristics.GetMaximumCurrent()}A");
                systemInfo.Infos.Add("Imin", $"{characteristics.GetMinimumCurrent()}A");

                // Power is divided by 1000.0f to turn the reported value into kilowatts as a
                // float, e.g. 22000 gives 22 and is shown as "22kW", while 7500 shows as "7.5kW".
                var pMax = characteristics.GetMaximumPower() / 1000.0f;
                systemInfo.Infos.Add("Pmax", $"{pMax}kW");

                var pMin = characteristics.GetMinimumPower() / 1000.0f;
                systemInfo.Infos.Add("Pmin", $"{pMin}kW");
            }

            return systemInfo;
        }

        /// <summary>
        /// Always returns a component; if an exception is thrown before the title is set, it comes
        /// back with no title and no entries.
        /// </summary>
        private ComponentInfo GetOptionsInfo()
        {
            var optionsInfo = new ComponentInfo();
            try
            {
                // No null-conditional here, so a missing factory instance or license information
                // throws and is handled by the catch below.
                var licenses = G5FactorySystem.Instance.GetFactoryLicenseInformation().GetAllDefinedLicenses();

                optionsInfo.Title = "Installed Licenses";
                if (licenses.Any())
                {
                    foreach (var license in licenses)
                    {
                        // Each license name is stored as a key with an empty value, so the list
                        // displays as names only.
                        optionsInfo.Infos.Add(license, "");
                    }
                }
                else
                {
                    // An empty license collection still yields one placeholder row instead of an
                    // empty component.
                    optionsInfo.Infos.Add("Unknown", "N/A");
                }
            }
            catch (System.Exception ex)
            {
                Log.LogError($"{nameof(GetOptionsInfo)}: caught an exception {ex.Message}.");
            }

            return optionsInfo;
        }

    }
}
