
namespace Ixmeto.G5.WebAPI.Core.Helper {
    /// <summary>
    /// Settings read by the web service. A value provider reads ValueBrokerUpdateProfileSamples
    /// only once, in its constructor.
    /// </summary>
    public interface IWebApiSettings {

        /// <summary>
        /// Indicating major version of WebApi (v1.x.x.x)
        /// </summary>
        int VersionMajor { get; set; }

        /// <summary>
        /// Defines minor version of WebApi (vx.y.x.x)
        /// </summary>
        int VersionMinor { get; set; }

        /// <summary>
        /// Inits HMI in DemoMode - with SimValues. 
        /// </summary>
        bool UseSimValues { get; set; }
        /// <summary>
        /// Inits HMI in ExhibitionMode.
        /// </summary>
        bool ExhibitionMode { get; set; }
        /// <summary>
        /// Meaning is not documented here.
        /// </summary>
        bool SimMaster { get; set; }

        /// <summary>
        /// IP address of the TopCon Device
        /// </summary>
        string TopConDeviceIp { get; set; }
        /// <summary>
        /// IP port of the TopCon device.
        /// </summary>
        int TopConDevicePort { get; set; }
        string HostIp { get; set; }

        /// <summary>
        /// A timeout in milliseconds, as the suffix indicates.
        /// </summary>
        int SocketTimeoutMs { get; set; }

        bool EnableNetworkMonitoring { get; set; }

        bool SynchronizeNetworkSettings { get; set; }

        /// <summary>
        /// A period in seconds. It is only meaningful while EnableNetworkMonitoring is true.
        /// </summary>
        int NetworkMonitoringPeriodTimeS { get; set; }

        /// <summary>
        /// An interval in seconds.
        /// </summary>
        int CpuTempMonitoringIntervalS { get; set; }

        bool ConnectToTopConAtStartup { get; set; }
        bool PreventRebootOnCertRestore { get; set; }
        /// <summary>
        /// Consistency parameter to recover from certificates updates.
        ///
        /// In site scenario july 22, it was decided that we shall avoid this. Better:
        /// We have to put a check in all the settings files indicating consistency between the files to avoid
        /// total confusion.
        /// 
        /// Without implementation. so far.
        /// </summary>
        string LastUsedHmiIp { get; set; }
        /// <summary>
        /// Complimentary parameter to support certificate recovery.
        /// 
        /// Without implementation. so far.
        /// </summary>
        string LastUsedHmiSubnetMask { get; set; }
        /// <summary>
        /// A delay in seconds before the reboot that follows a firmware update.
        /// </summary>
        int FwUpdateRebootDelayS { get; set; }

        /// <summary>
        /// Give module Type - relevant for initial setup
        /// </summary>
        HmiWebApiSettings.HmiModuleType ModuleType { get; set; }

        /// <summary>
        /// update profiling - each xx samples to be profiled 
        /// applies to all 4 value provider broker functionalities.
        /// Default value 0. No profiling.
        /// </summary>
        int ValueBrokerUpdateProfileSamples { get; set; }

        /// <summary>
        /// Returns false if the new values could not be stored.
        /// </summary>
        bool UpdateLastUsedIpSettings(string actualIp, string actualSubnetMask);
    }
}
