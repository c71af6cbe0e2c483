using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ixmeto.G5.WebAPI.Helper;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Helper
{
    /// <summary>
    /// Class that holds internal settings from the appsettings.json file.
    /// </summary>
    public class HmiWebApiSettings : IWebApiSettings
    {
        /// <summary>
        /// The integer stored under ModuleType is the position in this enum, so reordering or
        /// inserting members changes the meaning of existing settings files.
        /// </summary>
        [Description("Configured module type")]
        public enum HmiModuleType
        {
            [Description("Internal HMI")]
            Hmi,
            [Description("HMI hard wired to a device")]
            RcuI,
            [Description("Remote Control Unit")]
            Rcu,
            [Description("Headless")]
            Headless,
            [Description("Linux hardware module")]
            HardwareLinux,
            [Description("Linux desktop")]
            DesktopLinux,
            [Description("Embedded Linux")]
            EmbeddedLinux
        }

        /// <summary>
        /// Used as the saved LastHmiIp when the settings file has no such key.
        /// </summary>
        public const string DefaultIpV4Address = "192.168.17.254";
        public const string DefaultIpV4SubnetMask = "255.255.255.0";
        /// <summary>
        /// These strings are the keys looked up in the configuration and written to the settings
        /// file. Renaming one makes existing files look unset, so the default is written again
        /// under the new key.
        /// </summary>
        private const string VersionMajorName = "VersionMajor";
        private const string VersionMinorName = "VersionMinor";
        private const string UseSimValuesName = "UseSimValues";
        private const string ExhibitionModeName = "ExhibitionMode";
        private const string SimMasterName = "SimMaster";
        private const string TopConIpName = "TopConDeviceIp";
        private const string TopConPortName = "TopConDevicePort";
        private const string SocketTimeoutName = "SocketTimeoutMs";
        private const string EnableMonitoringName = "EnableNetworkMonitoring";
        private const string SynchronizeNetworkSettingsName = "SynchronizeNetworkSettings";
        private const string NetworkMonitoringPeriodTimeSName = "NetworkMonitoringPeriodTimeS";
        private const string ConnectAtStartupName = "ConnectToTopConAtStartup";
        private const string HostIpName = "HostIp";
        private const string PreventRebootName = "PreventRebootOnCertRestore";
        /// <summary>
        /// When this key is present and exactly "true" (any case), nothing is written back to the
        /// settings file.
        /// </summary>
        private const string UnittestName = "Unittest";
        private const string LastHmiIpName = "LastHmiIp";
        private const string LastHmiSubnetMaskName = "LastHmiSubnetMask";
        private const string CpuTempMonitoringIntervalName = "CpuTempMonitoringIntervalS";
        private const string FwUpdateRebootDelayName = "FwUpdateRebootDelayS";
        private const string ModuleTypeName = "ModuleType";
        private const string ValueBrokerUpdateProfileSamplesName = "ValueBrokerUpdateProfileSamples";

        /// <summary>Gets or sets the version of this backend application in numbers.</summary>
        /// <remarks>Usually shown in the upper right corner of the GUI. The HW variant letter is included in the minor version.</remarks>
        public int VersionMajor { get; set; }

        /// <summary>Gets or sets the version of this backend application in numbers.</summary>
        /// <remarks>Usually shown in the upper right corner of the GUI. The HW variant letter is included in the minor version.</remarks>
        public int VersionMinor { get; set; }

        /// <summary>Gets or sets a flag that signals whether the simulation values or the TOPCon values are to be provided by the API controllers.</summary>
        public bool UseSimValues { get; set; }

        /// <summary>Gets or sets a flag that signals whether the exhibition mode was enabled or disabled.
        /// In exhibition mode only slot 1 is active. The devices in the other slots are deactivated for normal operation.
        /// All functions which require there are automatically disabled.</summary>
        public bool ExhibitionMode { get; set; }

        /// <summary>Gets or sets a value indicating that the TOPCon.RCU should be controlled by the TOPCon RemoteSim application locally running on this machine.</summary>
        public bool SimMaster { get; set; }

        /// <summary>Gets or sets the name or IPv4 address of the TOPCon device that has taken over the role of Master. Cannot be Null.</summary>
        public string TopConDeviceIp { get; set; }

        /// <summary>Gets or sets the IPv4 port number of the TOPCon.RCU that this client shall connect to as Master.</summary>
        public int TopConDevicePort { get; set; }

        /// <summary>Gets or sets the IPv4 address for the locally running TOPCon RemoteSim application..</summary>
        public string HostIp { get; set; }

        /// <summary>Gets or sets the socket timeout in milliseconds.</summary>
        public int SocketTimeoutMs { get; set; }

        /// <summary>Gets or sets the flag that signals whether network monitoring functionality shall get activated.</summary>
        /// <remarks>This is for development purposes only for now.</remarks>
        public bool EnableNetworkMonitoring { get; set; }

        /// <summary>Gets or sets the flag that signals whether the HMI network settings shall be synchronized with the MCC while in monitoring mode.</summary>
        /// <remarks>If set to 'false' network monitoring is still active but the device under test is synchronized by the MCC instead.</remarks>
        public bool SynchronizeNetworkSettings { get; set; }

        /// <summary>Gets or sets the network monitoring update rate in seconds.</summary>
        public int NetworkMonitoringPeriodTimeS { get; set; }

        /// <summary>Gets or sets the flag that signals whether the connection to the TOPCon device shall be established at startup.</summary>
        public bool ConnectToTopConAtStartup { get; set; }

        /// <summary>Gets or sets the monitoring interval in seconds for the CPU temperature background service.</summary>
        public int CpuTempMonitoringIntervalS { get; set; }

        /// <summary>Gets or sets the debug wait interval in seconds.</summary>
        public int DebugDelayS { get; set; }

        /// <summary>Gets or sets a flag that signals whether also modified certificates shall be restored after a firmware update.</summary>
        public bool PreventRebootOnCertRestore { get; set; }

        /// <summary>Gets or sets the last used IP for the connected HMI</summary>
        public string LastUsedHmiIp { get; set; }

        /// <summary>Gets or sets the last used subnetmask for the connected HMI</summary>
        public string LastUsedHmiSubnetMask { get; set; }

        /// <summary>Gets or sets the time to wait before rebooting the HMI after a firmware update</summary>
        public int FwUpdateRebootDelayS { get; set; }

        /// <summary>Gets or sets the HMI module type</summary>
        public HmiModuleType ModuleType { get; set; }
        /// <summary>
        /// Read like the other integers; 0 is written as the default when the key is absent.
        /// </summary>
        public int ValueBrokerUpdateProfileSamples { get; set; }

        private IConfiguration Configuration { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="HmiWebApiSettings"/> class.
        /// </summary>
        /// <param name="configuration"></param>
        public HmiWebApiSettings(IConfiguration configuration)
        {
            // This must be assigned before ReadValuesFromSettings runs, because every read goes
            // through it.
            Configuration = configuration;

            // The result is ignored. If an exception occurs, properties assigned before it keep
            // their values and the rest stay at their type defaults.
            ReadValuesFromSettings();
        }

        /// <summary>
        /// Updates the last used values for IP and subnet mask for the HMI in the config file
        /// </summary>
        /// <param name="actualIp"></param>
        /// <param name="actualSubnetMask"></param>
        /// <returns></returns>
        public bool UpdateLastUsedIpSettings(string actualIp, string actualSubnetMask)
        {
            // These start true, so a value that is already saved counts as success without a
            // write.
            bool ip = true;
            bool subnetMask = true;

            // if the actual value is different than the last saved one, update it
            if (!actualIp.Equals(LastUsedHmiIp))
            {
                // The in-memory value changes before the write. If the write fails, a later call
                // with the same address sees no difference and does not retry.
                LastUsedHmiIp = actualIp;
                ip = AddOrUpdateAppSetting(LastHmiIpName, LastUsedHmiIp);
            }
            // if the actual value is different than the last saved one, update it
            if (!actualSubnetMask.Equals(LastUsedHmiSubnetMask))
            {
                LastUsedHmiSubnetMask = actualSubnetMask;
                // The subnet mask is written separately, so one write can succeed while the other
                // fails.
                subnetMask = AddOrUpdateAppSetting(LastHmiSubnetMaskName, LastUsedHmiSubnetMask);
            }

            // return true if both updates were successful
            return ip && subnetMask;
        }

        /// <summary>
        /// Reads all values from the appsettings.json.
        /// </summary>
        /// <returns>true on success, false on fail</returns>
        private bool ReadValuesFromSettings()
        {
            // Every block below follows one rule. A key that is absent or unparsable gets a
            // hard-coded default, and that default is written back to the file. A present value is
            // taken without range checks.
            bool isSuccessful = false;
            try
            {
                (bool isSet, int value) = SettingsHelper.GetIntegerValueFor(Configuration, VersionMajorName);
                if (isSet)
                {
                    VersionMajor = value;
                }
                else
                {
                    // Each default write rereads and rewrites the whole settings file, so a fresh
                    // file is rewritten once per missing key.
                    VersionMajor = 1;
                    AddOrUpdateAppSetting(VersionMajorName, VersionMajor);
                }


                (bool isSet2, int value2) = SettingsHelper.GetIntegerValueFor(Configuration, VersionMinorName);
                if (isSet2)
                {
                    VersionMinor = value2;
                }
                else
                {
                    VersionMinor = 0;
                    AddOrUpdateAppSetting(VersionMinorName, VersionMinor);
                }


                (bool isSet3, bool value3) = SettingsHelper.GetBooleanValueFor(Configuration, UseSimValuesName);
                if (isSet3)
                {
                    UseSimValues = value3;
                }
                else
                {
                    UseSimValues = false;
                    AddOrUpdateAppSetting(UseSimValuesName, UseSimValues);
                }

                (bool isSet4, bool value4) = SettingsHelper.GetBooleanValueFor(Configuration, ExhibitionModeName);
                if (isSet4)
                {
                    ExhibitionMode = value4;
                }
                else
                {
                    ExhibitionMode = false;
                    AddOrUpdateAppSetting(ExhibitionModeName, ExhibitionMode);
                }

                (bool isSet5, bool value5) = SettingsHelper.GetBooleanValueFor(Configuration, SimMasterName);
                if (isSet5)
                {
                    SimMaster = value5;
                }
                else
                {
                    // This default is true, unlike the other simulation flags.
                    SimMaster = true;
                    AddOrUpdateAppSetting(SimMasterName, SimMaster);
                }

                (bool isSet6, string value6) = SettingsHelper.GetStringValueFor(Configuration, TopConIpName);
                if (isSet6)
                {
                    TopConDeviceIp = value6;
                }
                else
                {
                    // An empty string rather than null keeps TopConDeviceIp non-null when the key
                    // is missing.
                    TopConDeviceIp = string.Empty;
                    AddOrUpdateAppSetting(TopConIpName, TopConDeviceIp);
                }

                (bool isSet7, int value7) = SettingsHelper.GetIntegerValueFor(Configuration, TopConPortName);
                if (isSet7)
                {
                    TopConDevicePort = value7;
                }
                else
                {
                    TopConDevicePort = 2011;
                    AddOrUpdateAppSetting(TopConPortName, TopConDevicePort);
                }

                (bool isSet8, string value8) = SettingsHelper.GetStringValueFor(Configuration, HostIpName);
                if (isSet8)
                {
                    HostIp = value8;
                }
                else
                {
                    HostIp = string.Empty;
                    AddOrUpdateAppSetting(HostIpName, HostIp);
                }

                (bool isSet9, int value9) = SettingsHelper.GetIntegerValueFor(Configuration, SocketTimeoutName);
                if (isSet9)
                {
                    SocketTimeoutMs = value9;
                }
                else
                {
                    SocketTimeoutMs = 5000;
                    AddOrUpdateAppSetting(SocketTimeoutName, SocketTimeoutMs);
                }

                (bool isSet10, bool value10) = SettingsHelper.GetBooleanValueFor(Configuration, EnableMonitoringName);
                if (isSet10)
                {
                    EnableNetworkMonitoring = value10;
                }
                else
                {
                    EnableNetworkMonitoring = true;
                    AddOrUpdateAppSetting(EnableMonitoringName, EnableNetworkMonitoring);
                }

                (bool isSet11, bool value11) = SettingsHelper.GetBooleanValueFor(Configuration, SynchronizeNetworkSettingsName);
                if (isSet11)
                {
                    SynchronizeNetworkSettings = value11;
                }
                else
                {
                    SynchronizeNetworkSettings = true;
                    AddOrUpdateAppSetting(SynchronizeNetworkSettingsName, SynchronizeNetworkSettings);
                }

                (bool isSet12, int value12) = SettingsHelper.GetIntegerValueFor(Configuration, NetworkMonitoringPeriodTimeSName);
                // This is the only range-checked setting. A zero or negative period is replaced by
                // 10 seconds and overwritten in the file.
                if (isSet12 && value12 > 0)
                {
                    NetworkMonitoringPeriodTimeS = value12;
                }
                else
                {
                    NetworkMonitoringPeriodTimeS = NetworkMonitoring.DefaultNetworkMonitoringPeriodTimeS;
                    AddOrUpdateAppSetting(NetworkMonitoringPeriodTimeSName, NetworkMonitoringPeriodTimeS);
                }

                (bool isSet13, bool value13) = SettingsHelper.GetBooleanValueFor(Configuration, ConnectAtStartupName);
                if (isSet13)
                {
                    ConnectToTopConAtStartup = value13;
                }
                else
                {
                    ConnectToTopConAtStartup = true;
                    AddOrUpdateAppSetting(ConnectAtStartupName, ConnectToTopConAtStartup);
                }

                (bool isSet14, int value14) = SettingsHelper.GetIntegerValueFor(Configuration, CpuTempMonitoringIntervalName);
                if (isSet14)
                {
                    CpuTempMonitoringIntervalS = value14;
                }
                else
                {
                    CpuTempMonitoringIntervalS = 10;
                    AddOrUpdateAppSetting(CpuTempMonitoringIntervalName, CpuTempMonitoringIntervalS);
                }

                (bool isSet15, bool value15) = SettingsHelper.GetBooleanValueFor(Configuration, PreventRebootName);
                if (isSet15)
                {
                    PreventRebootOnCertRestore = value15;
                }
                else
                {
                    PreventRebootOnCertRestore = false;
                    AddOrUpdateAppSetting(PreventRebootName, PreventRebootOnCertRestore);
                }

                (bool isSet16, string value16) = SettingsHelper.GetStringValueFor(Configuration, LastHmiIpName);
                if (isSet16)
                {
                    LastUsedHmiIp = value16;
                }
                else
                {
                    // The first run without a saved address falls back to the default IPv4 address
                    // and mask.
                    LastUsedHmiIp = DefaultIpV4Address;
                    AddOrUpdateAppSetting(LastHmiIpName, LastUsedHmiIp);
                }

                (bool isSet17, string value17) = SettingsHelper.GetStringValueFor(Configuration, LastHmiSubnetMaskName);
                if (isSet17)
                {
                    LastUsedHmiSubnetMask = value17;
                }
                else
                {
                    LastUsedHmiSubnetMask = DefaultIpV4SubnetMask;
                    AddOrUpdateAppSetting(LastHmiSubnetMaskName, LastUsedHmiSubnetMask);
                }

                (bool isSet18, int value18) = SettingsHelper.GetIntegerValueFor(Configuration, FwUpdateRebootDelayName);
                if (isSet18)
                {
                    FwUpdateRebootDelayS = value18;
                }
                else
                {
                    FwUpdateRebootDelayS = 0;
                    AddOrUpdateAppSetting(FwUpdateRebootDelayName, FwUpdateRebootDelayS);
                }

                (bool isSet19, int value19) = SettingsHelper.GetIntegerValueFor(Configuration, ModuleTypeName);
                if (isSet19)
                {
                    // Integers outside 0..6 become Hmi in memory, but the unknown number stays in
                    // the file because nothing is written on this branch.
                    ModuleType = ConvertToModuleType(value19);
                }
                else
                {
                    ModuleType = HmiModuleType.Hmi;
                    // Stored as an integer because it is read back with GetIntegerValueFor.
                    AddOrUpdateAppSetting(ModuleTypeName, (int)ModuleType);
                }

                (bool isSet20, int value20) = SettingsHelper.GetIntegerValueFor(Configuration, ValueBrokerUpdateProfileSamplesName);
                if (isSet20)
                {
                    ValueBrokerUpdateProfileSamples = value20;
                }
                else
                {
                    ValueBrokerUpdateProfileSamples = 0;
                    AddOrUpdateAppSetting(ValueBrokerUpdateProfileSamplesName, ValueBrokerUpdateProfileSamples);
                }

                isSuccessful = true;
            }
            catch (Exception ex)
            {
                // Failures are only logged to the console, and the instance stays usable with
                // partial values.
                Console.WriteLine("ReadValuesFromSettings caught an exception " + ex.Message);
                isSuccessful = false;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Adds or updates an app setting.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns>true on success, otherwise false</returns>
        private bool AddOrUpdateAppSetting<T>(string key, T value)
        {
            bool isSuccessful = false;
            try
            {
                (bool unittestIsSet, bool isUnittest) = SettingsHelper.GetBooleanValueFor(Configuration, UnittestName);
                // Because isUnittest is false whenever the key is unset, this reduces to
                // !isUnittest.
                if (!unittestIsSet || (unittestIsSet && !isUnittest))
                {
                    // The writes go to the custom settings file path, which is not necessarily the
                    // file the configuration was built from.
                    string filePath = SettingsFilePathHelper.GetCustomSettingFilePath();

                    // A missing or malformed file throws here. The exception is caught below, and
                    // false is returned.
                    JObject json = JObject.Parse(File.ReadAllText(filePath));
                    if (json != null)
                    {
                        // The file is rewritten even when the value could not be set, which
                        // reformats it with indentation.
                        isSuccessful = SetValueRecursively(key, json, value);

                        string output = JsonConvert.SerializeObject(json, Formatting.Indented);
                        File.WriteAllText(filePath, output);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error writing app settings {ex}");
            }

            return isSuccessful;
        }

        /// <summary>
        /// Loops recursively through the setting keys.
        /// </summary>
        /// <param name="sectionPathKey"></param>
        /// <param name="jsonObj"></param>
        /// <param name="value"></param>
        private bool SetValueRecursively<T>(string sectionPathKey, dynamic jsonObj, T value)
        {
            bool isSuccessful = false;

            // split the string at the first ':' character
            var remainingSections = sectionPathKey.Split(":", 2);

            // A key may be a colon-separated path such as "Section:Key", matching the
            // IConfiguration section separator. Every intermediate section must already exist in
            // the JSON.
            var currentSection = remainingSections[0];
            if (remainingSections.Length > 1)
            {
                // continue with the procress, moving down the tree
                var nextSection = remainingSections[1];
                SetValueRecursively(nextSection, jsonObj[currentSection], value);
            }
            else
            {
                // we've got to the end of the tree, set the value
                jsonObj[currentSection] = value;
                // Only the leaf level reports success, and the recursive call's result is not
                // passed back up.
                isSuccessful = true;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Converts an integer into the corresponding module type.
        /// </summary>
        /// <param name="type">An integer number.</param>
        /// <returns>The module type enum if recognized. Otherwise the default value "Hmi" is returned.</returns>
        private static HmiModuleType ConvertToModuleType(int type)
        {
            // This stays Hmi for any integer without a matching case.
            HmiModuleType retValue = HmiModuleType.Hmi;

            // convert
            switch (type)
            {
                case 0 /* Hmi */:
                    retValue = HmiModuleType.Hmi;
                    break;

                case 1 /* RcuI */:
                    retValue = HmiModuleType.RcuI;
                    break;

                case 2 /* Rcu */:
                    retValue = HmiModuleType.Rcu;
                    break;

                case 3 /* Headless */:
                    retValue = HmiModuleType.Headless;
                    break;

                case 4 /* HardwareLinux */:
                    retValue = HmiModuleType.HardwareLinux;
                    break;

                case 5 /* DesktopLinux */:
                    retValue = HmiModuleType.DesktopLinux;
                    break;

                case 6 /* EmbeddedLinux */:
                    retValue = HmiModuleType.EmbeddedLinux;
                    break;
            }

            return retValue;
        }
    }
}
