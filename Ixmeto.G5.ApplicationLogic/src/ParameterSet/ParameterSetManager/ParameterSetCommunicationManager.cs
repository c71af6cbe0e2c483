using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.ParameterSet.ParameterSetManager.Model;
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.ParameterSet.ParameterSetManager
{
    /// <summary>
    /// Manages the dialog between widget and device, handles the connection to the device and 
    /// provides and sends the requested data from UI.
    /// </summary>
    public class ParameterSetCommunicationManager : IParameterSetCommunicationManager
    {

        /// <summary>
        /// Logger
        /// </summary>
        protected readonly ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        #region Implementation of IParameterSetCommunicationManager

       /// <summary>
        /// Overwrites an existing parameter set on the device
       /// </summary>
       /// <param name="connectedDevice">The connected device</param>
       /// <param name="setId">The id of the parameter set that has to be stored</param>
       /// <param name="setIdName">The id name of the parameter set that has to be stored</param>
       /// <param name="callerId">The caller id</param>
       /// <returns>True if successful, otherwise false</returns>
        public bool OverwriteParameterSetWithNewName(IDevice connectedDevice, ushort setId, string setIdName,
            byte callerId = 0)
        {
            // Stores under the given id and name without checking which set is loaded; a missing
            // device or management interface gives false.
            return connectedDevice?.ParameterSetManagement?.StoreParameterSet(setId, setIdName) ?? false;
        }

        /// <summary>
        /// Overwrites a parameter set on the device.
        /// The parameter set has to be loaded.
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="setId">The id of the parameter set that has to be stored</param>
        /// <param name="callerId">The caller id</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool StoreParameterSet(IDevice connectedDevice, ushort setId, byte callerId)
        {
            // The device can only store the set that is active, so the stored id has to match the
            // loaded one.
            ushort? loadedSetId = connectedDevice?.ParameterSetManagement?.GetActiveSetId();
            {
                if (loadedSetId != null)
                {
                    if (loadedSetId == setId)
                    {
                        // The existing name is read back and reused, because storing takes a name
                        // and this call should not rename the set.
                        var setName = GetParameterSetName(connectedDevice, setId);
                        return connectedDevice?.ParameterSetManagement?.StoreParameterSet(setId, setName) ?? false;
                    }

                    // Storing a set that is not loaded is refused with a message the user sees,
                    // rather than returning false.
                    throw new ParameterSetException(StringResources.ParameterSetLoadeBeforeStoreMessage);
                }

                // A null active id means no device or management interface, which is reported as a
                // null argument.
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Configures the load of a parameter-set on the device
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="selectedIndex">The index of the parameter set that has to be loaded</param>
        /// <param name="callerId">The caller id <br/><br/>
        /// DEFAULT: 0</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool ConfigureLoadParameterSetOnDevice(IDevice connectedDevice, ushort selectedIndex, byte callerId = 0)
        {
            // The index is passed on as the set id to load.
            return connectedDevice?.ParameterSetManagement?.LoadParameterSet(selectedIndex) ?? false;
        }

        /// <summary>
        /// Gets the active autoload-set id
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="callerId">The caller id <br/><br/>
        /// DEFAULT: 0</param>
        /// <returns>The active auto-load set id</returns>
        public ushort GetActiveAutoLoadSetId(IDevice connectedDevice, byte callerId = 0)
        {
            // 0 is returned when nothing can be read; that same value is rejected as an auto-load
            // target in EnableAutoLoad.
            return connectedDevice?.ParameterSetManagement?.GetAutoLoadSetId(callerId) ?? 0;
        }

        /// <summary>
        /// Requests the device for the currently loaded parameter set
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="callerId">The caller id <br/><br/>
        /// DEFAULT: 0</param>
        /// <returns> The currently active set or null if non is active</returns>
        public IParameterSetDataItem GetCurrentlyLoadedParameterSet(IDevice connectedDevice, byte callerId = 0)
        {
            IParameterSetDataItem currentlyLoaded = null;
            try
            {
                ushort activeSetId = connectedDevice?.ParameterSetManagement?.GetActiveSetId() ?? 0;

                // Id 0 is treated as "no set active", so nothing is queried and null is returned.
                if (0 < activeSetId)
                {
                    var set = connectedDevice?.ParameterSetDirectory?.GetParameterSet(activeSetId, callerId);
                    var autoLoadSetId = GetActiveAutoLoadSetId(connectedDevice, callerId);

                    // The same mapping as the list is used, so the single item carries the same
                    // auto-load and loaded flags.
                    currentlyLoaded = MapDeviceDataToParameterSetDataGridModel(autoLoadSetId, activeSetId, set);
                }
            }
            catch (ValueItemException e) when ((ValueItemResult)e.Result == ValueItemResult.NoActiveParameterSet) // logging is sufficient here, no further action needs to be taken / -> no error message needed
            {
                // A device with no active set reports this as an error result; it is only logged
                // and the caller gets null.
                Logger.LogError(e);
            }

            return currentlyLoaded;
        }

        /// <summary>
        /// Gets the set id of the currently loaded parameter set
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="callerId">The caller id</param>
        /// <returns>The set id of the currently loaded parameter set</returns>
        public uint GetCurrentlyLoadedSetId(IDevice connectedDevice, byte callerId = 0)
        {
            return connectedDevice?.ParameterSetManagement?.GetActiveSetId(callerId) ?? 0;
        }

        /// <summary>
        /// Requests the device for all available parameter sets
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="cancellationToken">The cancellation token</param>
        /// <param name="callerId">The caller id</param>
        /// <returns>The collection of existing parameter sets</returns>
        public IList<IParameterSetDataItem> QueryDeviceParameterSetDataList(IDevice connectedDevice, CancellationToken cancellationToken, byte callerId = 0)
        {
            IList<IParameterSetDataItem> parameterSetList = new List<IParameterSetDataItem>();

            IList<IParameterSetInformation> parameters = connectedDevice?.ParameterSetDirectory?.GetParameterSets(cancellationToken, callerId);
            ushort autoLoadSetId = GetActiveAutoLoadSetId(connectedDevice, callerId);
            // The auto-load and active ids are read once and used to flag each listed set.
            ushort currentlyLoadedSetId = connectedDevice?.ParameterSetManagement?.GetActiveSetId() ?? 0;

            if (parameters != null)
            {
                parameterSetList = MapDeviceDataListToParameterSetDataGridModelList(parameters, autoLoadSetId, currentlyLoadedSetId);
            }
            else
            {
                // A null directory result yields an empty list plus a log entry, so callers never
                // receive null.
                Logger.LogError(StringResources.ParameterSetLoadFailed);
            }

            return parameterSetList;
        }

        /// <summary>
        /// Maps the data from <see cref="IParameterSetInformation"/> to <see cref="IParameterSetDataItem"/> models
        /// </summary>
        /// <param name="parameterSets">the device data</param>
        /// <param name="autoLoadSetId">the activated automatically loaded set id</param>
        /// <param name="currentlyLoadedSetId">the currently loaded set id</param>
        /// <returns>the  <see cref="IParameterSetDataItem"/> model</returns>
        private IList<IParameterSetDataItem> MapDeviceDataListToParameterSetDataGridModelList(IList<IParameterSetInformation> parameterSets, ushort autoLoadSetId, ushort currentlyLoadedSetId)
        {
            IList<IParameterSetDataItem> parameterSetList = new List<IParameterSetDataItem>();

            foreach (IParameterSetInformation parameter in parameterSets)
            {
                IParameterSetDataItem parameterSetData = MapDeviceDataToParameterSetDataGridModel(autoLoadSetId, currentlyLoadedSetId, parameter);

                parameterSetList.Add(parameterSetData);
            }
            return parameterSetList;
        }

        /// <summary>
        /// Maps the device data to the datagrid display model
        /// </summary>
        /// <param name="autoLoadSetId">the automatically loaded set id</param>
        /// <param name="currentlyLoadedSetId">the currently loaded set id</param>
        /// <param name="parameter">the parameter information</param>
        /// <returns>the mapped <see cref="IParameterSetDataItem"/> datagrid model</returns>
        private IParameterSetDataItem MapDeviceDataToParameterSetDataGridModel(ushort autoLoadSetId, ushort currentlyLoadedSetId, IParameterSetInformation parameter)
        {
            var item = new ParameterSetDataItem
            {
                Id = parameter.Id,
                Name = parameter.Name,
                RestartRequired = parameter.RestartRequired,
                ParameterSetVersion = parameter.ParameterSetVersion,
                ObjectDirectoryVersion = parameter.ObjectDirectoryVersion,
                NumberOfParameters = parameter.NumberOfParameters,
                UserVersion = parameter.UserVersion,
                LoadUserLevel = parameter.LoadUserLevel,
                StoreUserLevel = parameter.StoreUserLevel,
                TimeStamp = parameter.TimeStamp,
                LastEditedParameterSetDate = global::Ixmeto.Common.TimeStampConverter.ConvertToTimeStamp(parameter.TimeStamp),
            };
            // Both flags are computed here because the device information does not carry them; an
            // id of 0 matches no set.
            item.AutoLoad = (item.Id == autoLoadSetId);
            item.CurrentlyLoaded = (item.Id == currentlyLoadedSetId);
            return item;
        }

        /// <summary>
        /// Creates a new default parameter set on the device
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="setId">The id of the parameter set that has to be stored</param>
        /// <param name="defaultParameterSetName">The name of the parameter set</param>
        /// <param name="callerId">The caller id <br/><br/>
        /// DEFAULT: 0</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool CreateNewDefaultParameterSet(IDevice connectedDevice, ushort setId, string defaultParameterSetName = "", byte callerId = 0)
        {
            return connectedDevice?.ParameterSetManagement?.StoreDefaultParameterSet(setId, defaultParameterSetName, callerId) ?? false;
        }

        /// <summary>
        /// Deletes a selected parameter sets from the device
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="setId">The parameter set id that has to be deleted</param>
        /// <param name="callerId">The caller id <br/><br/>
        /// DEFAULT: 0</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool DeleteSelectedParameterSet(IDevice connectedDevice, ushort setId, byte callerId = 0)
        {
            if (connectedDevice == null)
            {
                return false;
            }

            // Only the device is null-checked here, so a device without a management interface
            // throws instead of returning false.
            return connectedDevice.ParameterSetManagement.DeleteParameterSet(setId, callerId);
        }

        /// <summary>
        /// Get the name of a parameter set
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="setId">The parameter set id</param>
        /// <returns>The name of the parameter set or empty if no device or directory is available</returns>
        public string GetParameterSetName(IDevice connectedDevice, ushort setId)
        {
            // Only a missing device or directory falls back to an empty name; a missing set itself
            // is not guarded.
            return $"{connectedDevice?.ParameterSetDirectory?.GetParameterSet(setId).Name ?? string.Empty}";
        }

        /// <summary>
        /// Enables the Auto-Load of a specific parameter set
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="setId">The parameter set id, which should be activated <br/><br/>
        /// DEFAULT: 0</param>
        /// <param name="callerId">The caller id <br/><br/>
        /// DEFAULT: 0</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool EnableAutoLoad(IDevice connectedDevice, ushort setId = 0, byte callerId = 0)
        {
            // Id 0 is rejected even if the device reports it as existing, since 0 stands for "no
            // set".
            if ((connectedDevice?.ParameterSetManagement?.ExistsSetId(setId, callerId) ?? false) && (setId != 0))
            {
                return connectedDevice?.ParameterSetManagement?.SetAutoLoadSetId(setId, callerId) ?? false;
            }

            return false;
        }

        /// <summary>
        /// Disables the Auto-Load for any parameter set
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="callerId">The caller id <br/><br/>
        /// DEFAULT: 0</param>
        /// <returns>True if successful, otherwise false</returns>
        public bool DisableAutoLoad(IDevice connectedDevice, byte callerId = 0)
        {
            return connectedDevice?.ParameterSetManagement?.ResetAutoLoadSetId(callerId) ?? false;
        }

        /// <summary>
        /// Checks if a specific set-id already exists
        /// </summary>
        /// <param name="connectedDevice">The connected device</param>
        /// <param name="setId">The parameter set id that has to be checked</param>
        /// <returns>True if exists, otherwise false</returns>
        public bool DoesSetIdAlreadyExist(IDevice connectedDevice, ushort setId)
        {
            return connectedDevice?.ParameterSetManagement?.ExistsSetId(setId) ?? false;
        }

        #endregion
    }
}
