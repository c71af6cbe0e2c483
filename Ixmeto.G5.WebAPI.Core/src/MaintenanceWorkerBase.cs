/*
 * Provides maintenance operations: firmware update hooks, artificial CPU load and a support
 * bundle. Firmware verification accepts everything by default, while performing the update and
 * scheduling a reboot are left to subclasses; PerformRebootDelay blocks the caller for the
 * configured delay. CPU load is produced by one LoadGeneratorTask per logical processor, all
 * driven by the same percentage. The support bundle refreshes each value broker, writes its model
 * values as indented JSON text files into a temp folder, zips that folder next to it and deletes
 * the folder.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Ixmeto.Common.Task;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;

namespace Ixmeto.G5.WebAPI.Core
{
    public abstract class MaintenanceWorkerBase : IMaintenanceWorker
    {
        protected string SupportFolder { get; }
        protected string SupportFileName { get; }
        protected ISystemValueBroker SystemValueBroker { get; }
        private IControlValueBroker ControlValues { get; }
        private IConfigLoadProtectErrorsValueBroker ConfigLoadProtectErrorsValues { get; }
        private IConfigLoadProtectWarningsValueBroker ConfigLoadProtectWarningsValues { get; }
        private IConfigRefValueSettingsBroker ConfigRefValueSettings { get; }
        private IConfigSensingValueBroker ConfigSensingValues { get; }
        private IFuncGenValueBroker FuncGenValues { get; }
        private IDeviceInfoValueBroker DeviceInfoValues { get; }
        private ISettingsValueBroker SettingsValues { get; }

        private List<LoadGeneratorTask> LoadThreadList { get; }
        protected IWebApiSettings WebApiSettings { get; }

        protected MaintenanceWorkerBase(ISystemValueBroker systemValueBroker, IControlValueBroker controlValueBroker, IConfigLoadProtectErrorsValueBroker protectErrorsBroker, IConfigLoadProtectWarningsValueBroker protectWarningsBroker,
            IConfigRefValueSettingsBroker configReferenceValueBroker, IConfigSensingValueBroker configSensingBroker, IFuncGenValueBroker funcGenValueBroker, IDeviceInfoValueBroker devInfoValueBroker,
            ISettingsValueBroker settingsValueBroker,
            IWebApiSettings settings)
        {
            SystemValueBroker = systemValueBroker;
            LoadThreadList = new List<LoadGeneratorTask>();
            // Tasks are created with load 0 and not started; GenerateCpuLoad starts and stops
            // them.
            for (int i = 0; i < Environment.ProcessorCount; i++)
            {
                LoadThreadList.Add(new LoadGeneratorTask(0));
            }

            // GetTempPath ends with a directory separator, so plain concatenation yields a folder
            // and a zip file side by side in the temp directory.
            SupportFolder = Path.GetTempPath() + "SupportFilesG5Hmi";
            SupportFileName = Path.GetTempPath() + "SupportFilesG5Hmi.zip";
            ControlValues = controlValueBroker;
            ConfigLoadProtectErrorsValues = protectErrorsBroker;
            ConfigLoadProtectWarningsValues = protectWarningsBroker;
            ConfigRefValueSettings = configReferenceValueBroker;
            ConfigSensingValues = configSensingBroker;
            FuncGenValues = funcGenValueBroker;
            DeviceInfoValues = devInfoValueBroker;
            SettingsValues = settingsValueBroker;
            WebApiSettings = settings;
        }

        /// <summary>
        /// Default accepts any file and sets errorString empty; subclasses override to check the
        /// update.
        /// </summary>
        public virtual bool VerifyUpdateFile(string filePath, out string errorString)
        {
            errorString = string.Empty;
            return true;
        }


        public abstract bool PerformFwUpdate(string filePath);

        /// <summary>
        /// Every task receives the same percentage. A value above 0 starts tasks that are not
        /// active and only updates running ones; 0 stops all of them. Example: 50 starts all tasks
        /// at 50, a later 80 just changes their load, then 0 stops them. An exception is written to
        /// the console and returns false; tasks handled before it keep their new state.
        /// </summary>
        public bool GenerateCpuLoad(uint loadPercent)
        {
            bool success = true;
            try
            {
                foreach (var thread in LoadThreadList)
                {
                    thread.LoadPercent = loadPercent;
                    if (loadPercent > 0 && !thread.IsTaskActive())
                    {
                        thread.Start();
                    }
                    else if (loadPercent == 0)
                    {
                        thread.Stop();
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine($"GenerateCpuLoad caught an exception {e}");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Expects SupportFolder to exist: File.WriteAllText does not create directories, so a
        /// missing folder makes the write in the catch block throw as well, and the outer handler
        /// returns failure. Each broker has its own try block so one failing broker does not stop
        /// the rest; if a broker reports failure or null values, its file is not written.
        /// </summary>
        public virtual (bool success, string supportFile) GenerateSupportFile()
        {
            bool success = false;
            try
            {
                try
                {
                    // Values are refreshed before reading so the file shows the current state
                    // rather than a cached one.
                    ControlValues.UpdateValues();
                    var (success1, controlModelValues) = ControlValues.GetModelValues();
                    if (success1 && controlModelValues != null)
                    {
                        var fileName = SupportFolder + "/ControlValues.txt";
                        var content = JsonConvert.SerializeObject(controlModelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                      
                }
                catch (Exception e)
                {
                    // On failure the exception text replaces the JSON, so the bundle still shows
                    // which broker failed and why.
                    File.WriteAllText($"{SupportFolder}/ControlValues.txt", e.ToString());
                }


                try
                {
                    ConfigLoadProtectErrorsValues.UpdateValues();
                    var (success1, modelValues) = ConfigLoadProtectErrorsValues.GetModelValues();
                    if (success1 && modelValues != null)
                    {
                        var fileName = SupportFolder + "/LoadProtectErrorValues.txt";
                        var content = JsonConvert.SerializeObject(modelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                }
                catch (Exception e)
                {
                    File.WriteAllText($"{SupportFolder}/LoadProtectErrorValues.txt", e.ToString());
                }

                try
                {
                    ConfigLoadProtectWarningsValues.UpdateValues();
                    var (success1, modelValues) = ConfigLoadProtectWarningsValues.GetModelValues();
                    if (success1 && modelValues != null)
                    {
                        var fileName = SupportFolder + "/LoadProtectWarningValues.txt";
                        var content = JsonConvert.SerializeObject(modelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                }
                catch (Exception e)
                {
                    File.WriteAllText($"{SupportFolder}/LoadProtectWarningValues.txt", e.ToString());
                }

                try
                {
                    ConfigRefValueSettings.UpdateValues();
                    var (success1, modelValues) = ConfigRefValueSettings.GetModelValues();
                    if (success1 && modelValues != null)
                    {
                        var fileName = SupportFolder + "/ConfigRefValues.txt";
                        var content = JsonConvert.SerializeObject(modelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                }
                catch (Exception e)
                {
                    File.WriteAllText($"{SupportFolder}/ConfigRefValues.txt", e.ToString());
                }

                try
                {
                    ConfigSensingValues.UpdateValues();
                    var (success1, modelValues) = ConfigSensingValues.GetModelValues();
                    if (success1 && modelValues != null)
                    {
                        var fileName = SupportFolder + "/ConfigSenseValues.txt";
                        var content = JsonConvert.SerializeObject(modelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                }
                catch (Exception e)
                {
                    File.WriteAllText($"{SupportFolder}/ConfigSenseValues.txt", e.ToString());
                }

                try
                {
                    FuncGenValues.UpdateValues();
                    var (success1, modelValues) = FuncGenValues.GetModelValues();
                    if (success1 && modelValues != null)
                    {
                        var fileName = SupportFolder + "/FuncGenValues.txt";
                        var content = JsonConvert.SerializeObject(modelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                }
                catch (Exception e)
                {
                    File.WriteAllText($"{SupportFolder}/FuncGenValues.txt", e.ToString());
                }

                try
                {
                    DeviceInfoValues.UpdateValues();
                    var (success1, modelValues) = DeviceInfoValues.GetModelValues();
                    if (success1 && modelValues != null)
                    {
                        var fileName = SupportFolder + "/DeviceInfoValues.txt";
                        var content = JsonConvert.SerializeObject(modelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                }
                catch (Exception e)
                {
                    File.WriteAllText($"{SupportFolder}/DeviceInfoValues.txt", e.ToString());
                }

                try
                {
                    SettingsValues.UpdateValues();
                    var (success1, modelValues) = SettingsValues.GetModelValues();
                    if (success1 && modelValues != null)
                    {
                        var fileName = SupportFolder + "/SettingsValues.txt";
                        var content = JsonConvert.SerializeObject(modelValues, Formatting.Indented);
                        File.WriteAllText(fileName, content);
                    }
                }
                catch (Exception e)
                {
                    File.WriteAllText($"{SupportFolder}/SettingsValues.txt", e.ToString());
                }


                // ZipFile.CreateFromDirectory throws if the destination exists, so an earlier
                // bundle is removed first.
                if (File.Exists(SupportFileName))
                {
                    File.Delete(SupportFileName);
                }

                ZipFile.CreateFromDirectory(SupportFolder, SupportFileName);
                // Success is set before the folder is deleted; if deleting throws, the outer catch
                // reports failure even though the zip exists.
                success = true;

                Directory.Delete(SupportFolder, true);
            }
            catch (Exception)
            {
                success = false;
            }

            // The zip path is returned even on failure, so callers must check the success flag.
            return (success, SupportFileName);
        }

        public abstract bool ScheduleReboot();

        /// <summary>
        /// Blocks the calling thread for FwUpdateRebootDelayS seconds, e.g. 5 waits 5000 ms; null
        /// settings or a value of 0 or less means no delay.
        /// </summary>
        public void PerformRebootDelay()
        {
            if (WebApiSettings != null && WebApiSettings.FwUpdateRebootDelayS > 0)
            {
                Task.Delay(WebApiSettings.FwUpdateRebootDelayS * 1000).Wait();
            }
        }

    }
}
