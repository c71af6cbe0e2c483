using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.ParameterSet.ParameterSetManager.Model;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.ParameterSet.ParameterSetManager;

/// <summary>
/// Interface <see cref="IParameterSetCommunicationManager"/> used to interact with device to get Id, name, etc.
/// </summary>
public interface IParameterSetCommunicationManager
{
    /// <summary>
    /// This permits to overwrite the existing parameter set name with setId from the device, stored in the EEPROM.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="setId">Identification number of the set to be overwritten.</param>
    /// <param name="setIdName">New name of the selected set to be overwritten with.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool OverwriteParameterSetWithNewName(IDevice connectedDevice,
        ushort setId,
        string setIdName,
        byte callerId = 0);

    /// <summary>
    /// Store selected parameter set in device
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="setId">Identification number of the set to be overwritten.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool StoreParameterSet(IDevice connectedDevice, ushort setId, byte callerId = 0);

    /// <summary>
    /// This method is used to create and configure the parameter set manager.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="selectedIndex">Selected index from the parameter set.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool ConfigureLoadParameterSetOnDevice(IDevice connectedDevice, ushort selectedIndex, byte callerId = 0);

    /// <summary>
    /// This method is used to get the parameter set information of currently loaded one.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns>Information of currently loaded parameter set.</returns>
    IParameterSetDataItem GetCurrentlyLoadedParameterSet(IDevice connectedDevice, byte callerId = 0);

    /// <summary>
    /// This method is used to get the loaded set id on the connected device.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns>Loaded set id.</returns>
    uint GetCurrentlyLoadedSetId(IDevice connectedDevice, byte callerId = 0);

    /// <summary>
    /// This method is used to get the actively loaded auto load set id on the connected device.
    /// If the set id is zero, the device is not using an auto load and the parameter set is not loaded.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns>Active loaded auto load set id on success, otherwise 0.</returns>
    ushort GetActiveAutoLoadSetId(IDevice connectedDevice, byte callerId = 0);

    /// <summary>
    /// This method is used to get the parameter set list with its parameter set information.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="cancellationToken">Used for operation cancellation.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns>The queried parameter set data list containing its parameters.</returns>
    IList<IParameterSetDataItem> QueryDeviceParameterSetDataList(IDevice connectedDevice,
        CancellationToken cancellationToken, byte callerId = 0);

    /// <summary>
    /// Method to create a new default parameter set.
    /// Factory default settings should not marked as Auto Load.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="setId">Identification number of the set to be stored.</param>
    /// <param name="defaultParameterSetName">Parameter set name of the set to be stored.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool CreateNewDefaultParameterSet(IDevice connectedDevice,
        ushort setId,
        string defaultParameterSetName,
        byte callerId = 0);

    /// <summary>
    /// Delete list from device
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="setId">Identification number of the set to be deleted.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool DeleteSelectedParameterSet(IDevice connectedDevice, ushort setId, byte callerId = 0);

    /// <summary>
    /// Get the parameter set name of the given parameter set set id.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="setId">Identification number of the set to be stored.</param>
    /// <returns>Parameter set name.</returns>
    string GetParameterSetName(IDevice connectedDevice, ushort setId);

    /// <summary>
    /// This method is used to Enable the auto load on a selected parameter set.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="setId">Identification number of the set to be auto loaded.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool EnableAutoLoad(IDevice connectedDevice, ushort setId = 0, byte callerId = 0);

    /// <summary>
    /// Disable auto load
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="callerId">Caller identification.</param>
    /// <returns><see langword="true"/> on success, otherwise <see langword="false"/>.</returns>
    bool DisableAutoLoad(IDevice connectedDevice, byte callerId = 0);

    /// <summary>
    /// Check if the setId already exist on the device or not.
    /// </summary>
    /// <param name="connectedDevice">Device with which the communication is established.</param>
    /// <param name="setId">Identification number of the set.</param>
    /// <returns><see langword="true"/> if setId exist, otherwise <see langword="false"/>.</returns>
    bool DoesSetIdAlreadyExist(IDevice connectedDevice, ushort setId);
}
