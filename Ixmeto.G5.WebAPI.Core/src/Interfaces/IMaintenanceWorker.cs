namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface IMaintenanceWorker
    {
        /// <summary>
        /// Callers should run VerifyUpdateFile on the same path first.
        /// </summary>
        bool PerformFwUpdate(string filePath);

        /// <summary>
        /// Verfies correct content of file.
        /// </summary>
        /// <param name="filePath">System path to zip file</param>
        /// <param name="errorString">error description</param>
        /// <returns></returns>
        bool VerifyUpdateFile(string filePath, out string errorString);

        /// <summary>
        /// Shuts down Hmi and performs a reboot (HW-reset - e.g. PowerOff - PowerOn).
        /// 
        /// service shall perform a delayed reboot after a fixed time
        /// </summary>
        /// <returns></returns>
        bool ScheduleReboot();
        /// <summary>
        /// Performs a synchronous wait depending on preset reboot delay time.
        /// 
        /// This function may be called by fw update worker to wait till 
        /// HMI switches off power.
        /// </summary>
        void PerformRebootDelay();
        /// <summary>
        /// Causes HMI to generates a CPU load during a fixed wait time 
        /// only to verifiy cooling due to load
        /// </summary>
        /// <param name="loadPercent">CPU load in percent</param>
        /// <returns></returns>
        bool GenerateCpuLoad(uint loadPercent);

        /// <summary>
        /// Using the site-file templates to create and fill the file and keep the support file in the temporary directory.
        /// Returns metadata file of the support file.
        /// </summary>
        /// <returns></returns>
        (bool success, string supportFile) GenerateSupportFile();
    }
}
