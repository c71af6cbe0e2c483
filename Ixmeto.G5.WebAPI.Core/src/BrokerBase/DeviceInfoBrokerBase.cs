/*
 * Builds a device information model for a connected device and publishes it as this provider's
 * stream object. ReadValues checks the connection and calls GetDeviceInfo. GetDeviceInfo takes the
 * base model from DoGetTopConDeviceInfo, which a derived class supplies, and appends up to three
 * sections in order: the device's network addresses, this module's own version, build, OS and
 * network data, and the .NET runtime versions. Each appending step logs its own failure, but that
 * failure neither stops the later steps nor changes the success flag that is returned.
 */
using System;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Models;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using System.Reflection;
using Ixmeto.Common.Utilities.Versioning;
using Ixmeto.Common.Utilities.Reflection;
using Ixmeto.G5.WebAPI.Core.Helper;

namespace Ixmeto.G5.WebAPI.Core.BrokerBase
{
    /// <summary>
    /// Derived classes supply the device-specific reads. This base class adds the network and
    /// version sections on top of them.
    /// </summary>
    public abstract class DeviceInfoBrokerBase : ValueProviderBase, IDeviceInfoValueBroker
    {
        /// <summary>
        /// Each instance gets its own logger under the "DeviceInfo" name, created when the object
        /// is constructed.
        /// </summary>
        protected readonly Ixmeto.Common.Logging.ILogging Log = new Ixmeto.Common.Logging.LoggingProvider().GetLogger("DeviceInfo");
        /// <summary>
        /// Read only in AddOwnInfo and never null-checked. A null here throws inside that method's
        /// try block, so the own-info section is dropped and the method returns false.
        /// </summary>
        private readonly IHmiModuleNetworkManager _hmiModuleNetworkManager;
        /// <summary>
        /// Checked for null in AddG5DeviceNetworkInfo. When it is null, the device network section
        /// is skipped and an error is logged.
        /// </summary>
        private readonly ITopConDeviceNetworkManager _topConDevNetworkManager;
        private readonly IOperatingSystemInfo _osInfo;
        private readonly IWebApiSettings _settings;
        private const string IpV6AddressName = "IPV6 address";
        private const string IpV4AddressName = "IPV4 address";
        private const string MacAddressName = "MAC address";
        /// <summary>
        /// Placeholder for lookups that fail. Because of it, each network section still lists IPv4,
        /// IPv6 and MAC keys when an address cannot be read.
        /// </summary>
        private const string NotAvailableName = "N/A";

        public abstract (bool, string) GetTopConSerialNumber();
        public abstract (bool, string)  GetTopConCtrFwVersion();
        public abstract bool StoreDeviceSettings();

        /// <summary>
        /// The success flag returned here passes through GetDeviceInfo unchanged. If the returned
        /// model is null, no sections are appended.
        /// </summary>
        public abstract (bool, DeviceInfoModel) DoGetTopConDeviceInfo();

        /// <summary>
        /// Assigned only on a successful read in ReadValues, so a failed read keeps the previous
        /// model.
        /// </summary>
        protected DeviceInfoModel Model { get; set; }

        /// <inheritdoc />
        protected DeviceInfoBrokerBase(IValuePropagator valPropagator, ITargetConnectionManager connectionMgr, IHmiModuleNetworkManager hmiModuleNetworkManager, 
        ITopConDeviceNetworkManager topConDevNetworkManager, IOperatingSystemInfo osInfo, IWebApiSettings settings)
            : base(valPropagator, connectionMgr, settings)
        {
            ProviderName = "DeviceInfoBrokerBase";
            _hmiModuleNetworkManager = hmiModuleNetworkManager;
            _topConDevNetworkManager = topConDevNetworkManager;
            _osInfo = osInfo;
            _settings = settings;
        }

        /// <inheritdoc />
        protected override bool ReadValues()
        {
            // Stays false when no device is connected, and then Model and StreamObject are left
            // untouched.
            var result = false;

            if (IsConnectedToTopConDevice())
            {
                var (success, devInfoModel) = GetDeviceInfo();
                if (success)
                {
                    // Model and StreamObject point to the same instance, so a later change through
                    // one is visible through the other.
                    Model = devInfoModel;
                    StreamObject = Model;

                    Log.LogDebug("DeviceInfoBrokerBase: reading o.k.");

                    result = true;
                }
                else
                {
                    Log.LogWarning("DeviceInfoBrokerBase: reading failed.");
                }
            }

            return result;
        }

        public (bool, DeviceInfoModel) GetDeviceInfo()
        {
            // The flag and the model are independent. A non-null model with success false still
            // gets its sections, but ReadValues then discards it.
            var (success, model) = DoGetTopConDeviceInfo();
            if (model != null)
            {
                // The steps run in a fixed order and each one appends to model.ComponentsInfo, so
                // sections appear as device network, then own info, then .NET versions.
                if (!AddG5DeviceNetworkInfo(ref model))
                    Log.LogError("DeviceInfoBrokerBase.GetDeviceInfo: adding G5 network info failed!");

                if (!AddOwnInfo(ref model))
                    Log.LogError("DeviceInfoBrokerBase.GetDeviceInfo: adding own info failed!");

                if (!AddNetVersionInfo(ref model))
                    Log.LogError("DeviceInfoBrokerBase.GetDeviceInfo: adding net version info failed!");
            }

            return (success, model);
        }

        private bool AddG5DeviceNetworkInfo(ref DeviceInfoModel model)
        {
            var result = false;

            if (_topConDevNetworkManager != null)
            {
                try
                {
                    ComponentInfo compInfo = new ComponentInfo { Title = "G5 device network info" };
                        
                    // Each failed lookup records "N/A" under its key rather than leaving the key
                    // out.
                    var (ipV4Success, ipV4address) = _topConDevNetworkManager.GetIpV4Address();
                    if (ipV4Success)
                        compInfo.Infos.Add(IpV4AddressName, ipV4address);
                    else
                        compInfo.Infos.Add(IpV4AddressName, NotAvailableName);

                    var (ipV6Success, ipV6address) = _topConDevNetworkManager.GetIpV6LinkLocalAddress();
                    if (ipV6Success)
                        compInfo.Infos.Add(IpV6AddressName, ipV6address);
                    else
                        compInfo.Infos.Add(IpV6AddressName, NotAvailableName);

                    var (macSuccess, macAddress) = _topConDevNetworkManager.GetMacAddress();
                    if (macSuccess)
                        compInfo.Infos.Add(MacAddressName, macAddress);
                    else
                        compInfo.Infos.Add(MacAddressName, NotAvailableName);

                    // The section is appended only after all three lookups succeed without
                    // throwing. An exception leaves the model unchanged and returns false.
                    model.ComponentsInfo.Add(compInfo);

                    result = true;
                }
                catch (Exception e)
                {
                    Log.LogError($"DeviceInfoValueBrokerBase.AddG5DeviceNetworkInfo caught an exception {e.Message}");
                }
            }
            else
            {
                Log.LogError($"DeviceInfoValueBrokerBase.AddG5DeviceNetworkInfo: no valid network info provider");
            }

            return result;
        }
        
        /// <summary>
        /// Gets the WebApi version from the embedded assembly info.
        /// </summary>
        /// <returns><see cref="Tuple"/> indication success/failure and the webApi version as string </returns>
        public (bool, string) GetWebApiVersion()
        {
            // Always reports success. A version that cannot be read shows up only as the "N/A"
            // string.
            return (true, GetWebApiAssemblyVersion());
        }

        /// <summary>
        /// Gets the framework (.Net) version infos.
        /// </summary>
        /// <returns>
        ///     Tuple holding
        ///     - success (true if reading was successful)/failure (false if reading failed)
        ///     - runtime image version as string 
        ///     - framework version as string
        /// </returns>
        public (bool, string, string) GetNetVersions()
        {
            try
            {
                // Returns the assembly that contains this class, not the process entry assembly.
                var entryAssembly = Assembly.GetExecutingAssembly();

                // the Image Runtime Version is the CLR version
                string imageRuntimeVersion = entryAssembly.ImageRuntimeVersion;
                // Environment.Version reports the version of the runtime running the process.
                string frameWorkVersion = Environment.Version.ToString();

                return (true, imageRuntimeVersion, frameWorkVersion);
            }
            catch (Exception)
            {
                // On any exception, both version strings are empty and the flag is false.
                return (false, String.Empty, String.Empty);
            }
        }

        /// <summary>
        /// Adds framework (.Net)/clr versions to the given model.
        /// </summary>
        /// <returns>true (info successfully added)/false (info adding failed)</returns>
        protected bool AddNetVersionInfo(ref DeviceInfoModel model)
        {
            bool result = false;

            ComponentInfo compInfo = new ComponentInfo { Title = ".Net Version Infos" };
           
            try
            {

                var (success, imageRuntimeVersion, frameworkVersion) = GetNetVersions();
                // If GetNetVersions reports failure, the section keeps only the "OS Version"
                // entry. The result is still set to true below.
                result = success;

                compInfo.Infos.Add("OS Version", Environment.OSVersion.ToString());

                if (result)
                {
                    compInfo.Infos.Add("CLR Version", imageRuntimeVersion);
                    compInfo.Infos.Add(".Net Version", frameworkVersion);
                }

                // Reached whenever no exception was thrown, whatever GetNetVersions returned.
                result = true;
            }
            catch (Exception)
            {
                // Reached only on an exception. The CLR and .NET entries then read "N/A", and the
                // section is still added.
                compInfo.Infos.Add("CLR Version", NotAvailableName);
                compInfo.Infos.Add(".Net Version", NotAvailableName);
            }

            // Appended on both paths, so the model always gets a .NET section from this method.
            model.ComponentsInfo.Add(compInfo);

            return result;
        }

        protected bool AddOwnInfo(ref DeviceInfoModel model)
        {
            bool result = false;

            try
            {
                // The section title comes from the configured module type; a friendly string "X"
                // gives the title "X module info".
                var moduleType = _settings.ModuleType.ToFriendlyString();
                ComponentInfo compInfo = new ComponentInfo { Title = $"{moduleType} module info" };

                string webApiVersion = GetWebApiAssemblyVersion();
                compInfo.Infos.Add("WebAPI", webApiVersion);

                // This call has no catch of its own, so its exceptions land in the catch below and
                // drop the whole section.
                string webApiBuildInfo = GetApiAssemblyBuildInfo();
                compInfo.Infos.Add("WebAPI Build Info", webApiBuildInfo);

                // Unlike the network entries, a failed OS lookup leaves the "OS Version" key out
                // instead of writing "N/A".
                var (osVersionSuccess, osVersion) = _osInfo.GetOsVersion();
                if (osVersionSuccess)
                    compInfo.Infos.Add("OS Version", osVersion);

                var (ipV4Success, ipV4address) = _hmiModuleNetworkManager.GetIpV4Address();
                if (ipV4Success)
                    compInfo.Infos.Add(IpV4AddressName, ipV4address);
                else
                    compInfo.Infos.Add(IpV4AddressName, NotAvailableName);

                var (ipV6Success, ipV6address) = _hmiModuleNetworkManager.GetIpV6LinkLocalAddress();
                if (ipV6Success)
                    compInfo.Infos.Add(IpV6AddressName, ipV6address);
                else
                    compInfo.Infos.Add(IpV6AddressName, NotAvailableName);

                var (macSuccess, macAddress) = _hmiModuleNetworkManager.GetMacAddress();
                if (macSuccess)
                    compInfo.Infos.Add(MacAddressName, macAddress);
                else
                    compInfo.Infos.Add(MacAddressName, NotAvailableName);

                // Appended only when every lookup above completed without throwing.
                model.ComponentsInfo.Add(compInfo);

                result = true;
            }
            catch (Exception e)
            {
                Log.LogError($"DeviceInfoValueBrokerBase:AddOwnInfo caught an exception {e}");
            }

            return result;
        }

        /// <summary>
        /// Static, so it can be called without a broker instance. For example, version "1.2.3"
        /// gives "V1.2.3", and any exception gives "N/A".
        /// </summary>
        public static string GetWebApiAssemblyVersion()
        {
            try
            {
                string apiVersion = new VersionInformation(Assembly.GetExecutingAssembly()).Version;

                return "V" + apiVersion;
            }
            catch (Exception)
            {
                return NotAvailableName;
            }
        }

        /// <summary>
        /// Has no "V" prefix and no try block: a null version becomes an empty string, and
        /// exceptions reach the caller.
        /// </summary>
        public static string GetWebApiSimpleAssemblyVersion()
        {
            return new VersionInformation(Assembly.GetExecutingAssembly()).Version ?? "";
        }

        /// <summary>
        /// Formats the build type with an optional description. For example, type "Release" with an
        /// empty description gives "Release", and with description "nightly" gives "Release -
        /// nightly".
        /// </summary>
        private string GetApiAssemblyBuildInfo()
        {
            var assemblyInfo = new AssemblyInformation(Assembly.GetExecutingAssembly());

            var buildType = assemblyInfo.AssemblyBuildType;
            var buildTypeDesc = assemblyInfo.AssemblyBuildTypeDescription;

            if (String.IsNullOrEmpty(buildTypeDesc))
            {
                return $"{buildType}";
            }

            return $"{buildType} - {buildTypeDesc}";
        }
    }
}
