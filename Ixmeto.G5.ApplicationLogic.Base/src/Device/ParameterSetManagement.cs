using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// parameter set management class for a device.
    /// </summary>
    public sealed class ParameterSetManagement : DataMonitoring, IParameterSetManagement, IParameterSetManagementMonitoring
    {
        #region private fields

        private IDeviceObjectItem _activeSetIdObjectItem;                        // active set id
        private IDeviceObjectItem _verifySetIdObjectItem;                        // verify set id
        private IDeviceObjectItem _loadObjectItem;                               // Command: load set id
        private IDeviceObjectItem _copySourceObjectItem;                         // source set id
        private IDeviceObjectItem _copyTargetObjectItem;                         // command: copy to target set id
        private IDeviceObjectItem _deleteObjectItem;                             // command: delete set id
        private IDeviceObjectItem _commandStatusObjectItem;                      // command status
        private IDeviceObjectItem _commandStatusDetail1ObjectItem;               // command status detail
        private IDeviceObjectItem _commandStatusDetail2ObjectItem;               // command status detail
        private IDeviceObjectItem _commandStatusDetail3ObjectItem;               // command status detail
        private IDeviceObjectItem _storeObjectItem;                              // command: store set id
        private IDeviceObjectItem _autoLoadSetIdObjectItem;                      // auto load
        private IDeviceObjectItem _activeSetNameObjectItem;                      // active set name
        private IDeviceObjectItem _storeDefaultObjectItem;                       // store default set id
        private IDeviceObjectItem _loadUserLevelObjectItem;                      // load user level
        private IDeviceObjectItem _storeUserLevelObjectItem;                     // store user level
        // Digital input-controlled parameter sets
        private Dictionary<Tuple<DigitalInputOutputState, DigitalInputOutputState>, IDeviceObjectItem>
            _setIdMappingObjectItems = new Dictionary<Tuple<DigitalInputOutputState, DigitalInputOutputState>, IDeviceObjectItem>();
        #endregion private fields

        #region construction / initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterSetManagement" /> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The PIO Io.</param>
        /// <param name="deviceType">Device type</param>
        /// <param name="deviceId">Device address</param>
        /// <param name="boardId">Board Id</param>
        private ParameterSetManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                        ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterSetManagement" /> class.
        /// </summary>
        /// <param name="valueItemFactory">The value item factory.</param>
        /// <param name="valueItemHelper">The value item helper.</param>
        /// <param name="topConIo">The PIO Io.</param>
        /// <param name="device">Device object</param>
        public ParameterSetManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                        ITopConIo topConIo, IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId,
                   device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        { }

        #endregion construction / initialization

        #region public methods

        /// <summary>
        /// Gets the active set identifier.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>The active set id.</returns>
        public ushort GetActiveSetId(byte callerId)
        {
            // The value stays 0 only when ReadValue returns without writing it; a failed read
            // throws, so 0 here is the set id the device reported.
            ushort returnValue = 0;
            ReadValue(_activeSetIdObjectItem, ref returnValue, callerId);
            return returnValue;
        }

        /// <summary>
        /// Check if the parameter set exists.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>Result of verification</returns>
        public bool ExistsSetId(ushort setId, byte callerId)
        {
            // The device reports a known set by accepting the write; a rejected write is resolved
            // by reading the command status below, which decides between true, false and an
            // exception.
            try
            {
                WriteValue(_verifySetIdObjectItem, setId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            // Only a write that fails with ETalkResultGeneralIntProblem reaches this point; any other
            // ValueItemException from the verify write propagates to the caller unchanged.
            var result = GetCommandStatus(callerId);
            switch (result)
            {
                // Success after a failed verify write is treated as an existing set that holds no
                // data, so it counts as existing just like SetAlreadyExists.
                case ParameterSetCommandResult.Success:  // existing empty set
                case ParameterSetCommandResult.SetAlreadyExists:
                    return true;
                case ParameterSetCommandResult.SetNotExists:
                    return false;
                default:
                    throw new ParameterSetException(
                        $"Error while checking the existence of parameter set with id {setId}.", result);
            }
        }

        /// <summary>
        /// Loads the parameter set.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set was loaded successfully.
        /// </returns>
        public bool LoadParameterSet(ushort setId, byte callerId)
        {
            // A failed load write caught as ETalkResultGeneralIntProblem is not final: the command status read
            // afterwards can still report Success, and then true is returned.
            try
            {
                WriteValue(_loadObjectItem, setId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            // Status and details are read right after the failed write, so they describe this
            // command; another command on the same device in between would overwrite them.
            var commandStatus = GetCommandStatusInformation(callerId);
            var result = commandStatus.Result;
            // The text is built before the switch so that every failure branch logs the same
            // description, which includes the detail values.
            var resultDescription =
                $"Error loading parameter set #{setId}. Command status: {commandStatus})";
            switch (result)
            {
                case ParameterSetCommandResult.Success:
                    return true;

                case ParameterSetCommandResult.ObjectDirectoryAccessError:
                    Logger.LogError(resultDescription);
                    // Detail3 is compared only when the device supplied it; a value of 15 selects
                    // the incompatible-parameters message, and any other value, or no detail at
                    // all, selects the protection message. Both paths throw with the same result
                    // code.
                    if ((commandStatus.Detail3 != null) && (commandStatus.Detail3 == 15))
                    {
                        throw new ParameterSetException(
                            $"Loading parameter set with Id {setId} is not possible because one or more parameters are not compatible with your device.",
                            result);
                    }
                    throw new ParameterSetException(
                        $"Loading of parameter set with Id {setId} is not possible due to one or more parameters are protected by user level restriction, incompatible system state or active interface control.",
                        result);

                case ParameterSetCommandResult.UserLevelTooLow:
                    Logger.LogError(resultDescription);
                    throw new ParameterSetException(
                        $"Load of parameter set not allowed due to user level restriction. SetId: {setId}.", result);

                default:
                    Logger.LogError(resultDescription);
                    throw new ParameterSetException(
                        $"Load of parameter set failed - try again. SetId: {setId}.", result);
            }
        }

        /// <summary>
        /// Stores the parameter set with the name.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set was stored successfully.
        /// </returns>
        public bool StoreParameterSet(ushort setId, string name, byte callerId)
        {
            // The name is written first, so the store picks it up as the set name. If the name
            // write throws, nothing is stored; if the store fails, the name stays written on the
            // device.
            SetParameterSetName(name, callerId);
            return StoreParameterSet(setId, callerId);
        }

        /// <summary>
        /// Copies the set identifier.
        /// </summary>
        /// <param name="sourceSetId">The source set identifier.</param>
        /// <param name="targetSetId">The target set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set was copied successfully.
        /// </returns>
        public bool CopyParameterSet(ushort sourceSetId, ushort targetSetId, byte callerId)
        {
            // The source id has to be written before the target, because writing the target is
            // what runs the copy. An ETalkResultGeneralIntProblem from either write is resolved through the
            // command status.
            try
            {
                SetSourceSetId(sourceSetId, callerId);
                WriteValue(_copyTargetObjectItem, targetSetId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            var commandStatus = GetCommandStatusInformation(callerId);
            var result = commandStatus.Result;
            // A Success status after a caught failure is still taken as a completed copy, so the
            // caller receives true.
            if (result == ParameterSetCommandResult.Success)
                return true;

            var resultDescription = $"Error copying parameter set #{sourceSetId} to set #{targetSetId}. Command status: {commandStatus})";
            Logger.LogError(resultDescription);
            throw new ParameterSetException($"Error copying the parameter set with id {sourceSetId} to id {targetSetId}.", result);
        }

        /// <summary>
        /// Deletes the set identifier.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set was deleted successfully.
        /// </returns>
        public bool DeleteParameterSet(ushort setId, byte callerId)
        {
            try
            {
                WriteValue(_deleteObjectItem, setId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            var commandStatus = GetCommandStatusInformation(callerId);
            var result = commandStatus.Result;
            if (result == ParameterSetCommandResult.Success)
                return true;

            var resultDescription = $"Error deleting parameter set #{setId}. Command status: {commandStatus})";
            Logger.LogError(resultDescription);
            throw new ParameterSetException($"Error deleting the parameter set with id {setId}.", result);
        }

        /// <summary>
        /// Stores the default set identifier.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set was stored successfully as the default set.
        /// </returns>
        public bool StoreDefaultParameterSet(ushort setId, string name, byte callerId)
        {
            // As with the normal store, the name is written before the default-store command, and
            // a null name throws before the device is touched.
            SetParameterSetName(name, callerId);
            return StoreDefaultParameterSet(setId, callerId);
        }

        /// <summary>
        /// Gets the automatic load set identifier.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The automatic load set id.
        /// </returns>
        public ushort GetAutoLoadSetId(byte callerId)
        {
            // 0 is also the id ResetAutoLoadSetId writes to turn auto-load off.
            ushort returnValue = 0;
            ReadValue(_autoLoadSetIdObjectItem, ref returnValue, callerId);
            return returnValue;
        }

        /// <summary>
        /// Sets the automatic load set identifier.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the automatic load parameter set was stored successfully.
        /// </returns>
        public bool SetAutoLoadSetId(ushort setId, byte callerId)
        {
            try
            {
                WriteValue(_autoLoadSetIdObjectItem, setId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            var commandStatus = GetCommandStatusInformation(callerId);
            var result = commandStatus.Result;
            if (result == ParameterSetCommandResult.Success)
                return true;

            var resultDescription = $"Error setting auto-load for parameter set #{setId}. Command status: {commandStatus})";
            Logger.LogError(resultDescription);
            throw new ParameterSetException($"Error setting the auto load parameter set to id {setId}.", result);
        }

        /// <summary>
        /// Resets the automatic load set identifier.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// true if the automatic load parameter set was reset successfully.
        /// </returns>
        public bool ResetAutoLoadSetId(byte callerId = 0)
        {
            // A set id of 0 turns auto-load off; SetAutoLoadSetId writes it like any other id, so
            // errors are reported through the same command status.
            return SetAutoLoadSetId(0, callerId);
        }

        /// <summary>
        /// Determines whether automatic load is active.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///   <c>true</c> if [is automatic load active]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAutoLoadActive(byte callerId = 0)
        {
            // This reads the auto-load id, so the result is true whenever an auto-load set other
            // than 0 is configured, no matter which set is active.
            return (GetAutoLoadSetId(callerId) != 0);
        }

        /// <summary>
        /// Gets the parameter set with the selected digital input pin states.
        /// </summary>
        /// <param name="parameterSetSelectPinStates">A pair of the digital input pin states (pin 4, pin 5).</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>The parameter set id.</returns>
        /// <exception cref="ValueItemException">Thrown if there is an IO error or an unsupported parameter set select pin state.</exception>
        public ushort GetDigitalInputControlSetId(Tuple<DigitalInputOutputState, DigitalInputOutputState> parameterSetSelectPinStates, byte callerId)
        {
            // Only the four pin-state pairs added in InitObjectItems are keys. Tuple compares by
            // value, so a new tuple with equal states finds its entry. After a failed init the map
            // is empty and every pair throws here.
            if (!_setIdMappingObjectItems.ContainsKey(parameterSetSelectPinStates))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            ushort returnValue = 0;
            ReadValue(_setIdMappingObjectItems[parameterSetSelectPinStates], ref returnValue, callerId);
            return returnValue;
        }

        /// <summary>
        /// Gets the parameter set with the selected digital input pin states.
        /// </summary>
        /// <param name="parameterSetSelectPinStates">A pair of the digital input pin states (pin 4, pin 5).</param>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the digital input selected parameter set was stored successfully.
        /// </returns>
        /// <exception cref="ValueItemException">Thrown if there is an IO error or an unsupported parameter set select pin state.</exception>
        public bool SetDigitalInputControlSetId(Tuple<DigitalInputOutputState, DigitalInputOutputState> parameterSetSelectPinStates, ushort setId, byte callerId)
        {
            // An unknown pin pair is refused before any device access, with the same exception
            // type as an I/O error.
            if (!_setIdMappingObjectItems.ContainsKey(parameterSetSelectPinStates))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // A write rejected with ETalkResultGeneralIntProblem is checked against the command status; Success
            // there still counts as stored.
            try
            {
                WriteValue(_setIdMappingObjectItems[parameterSetSelectPinStates], setId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            var commandStatus = GetCommandStatusInformation(callerId);
            var result = commandStatus.Result;
            if (result == ParameterSetCommandResult.Success)
                return true;

            var resultDescription = $"Error setting the digital input control for parameter set #{setId}. Command status: {commandStatus})";
            Logger.LogError(resultDescription);
            throw new ParameterSetException($"Error setting the digital input controlled set to id {setId}.", result);
        }

        /// <summary>
        /// Gets the load user level.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The load user level.
        /// </returns>
        public UserLevelType GetLoadUserLevel(byte callerId)
        {
            // The read starts from ReadOnly, and ParseEnum falls back to ReadOnly when the device returns
            // a number outside UserLevelType, so an unknown level never reaches the caller.
            ushort result = (ushort)UserLevelType.ReadOnly;
            ReadValue(_loadUserLevelObjectItem, ref result, callerId);
            return EnumParser.ParseEnum(result, UserLevelType.ReadOnly);
        }

        /// <summary>
        /// Sets the load user level.
        /// </summary>
        /// <param name="userLevel">The user level.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the load user level was stored successfully.
        /// </returns>
        public bool SetLoadUserLevel(UserLevelType userLevel, byte callerId)
        {
            // The enum is sent as its numeric value. Failures are not looked up in the command
            // status here; any ValueItemException propagates to the caller.
            WriteValue(_loadUserLevelObjectItem, (ushort)userLevel, callerId);
            return true;
        }

        /// <summary>
        /// Gets the store user level.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The store user level.
        /// </returns>
        public UserLevelType GetStoreUserLevel(byte callerId)
        {
            // ReadOnly is the start value and also the fallback for numbers not defined in
            // UserLevelType.
            ushort result = (ushort)UserLevelType.ReadOnly;
            ReadValue(_storeUserLevelObjectItem, ref result, callerId);
            return EnumParser.ParseEnum(result, UserLevelType.ReadOnly);
        }

        /// <summary>
        /// Sets the store user level.
        /// </summary>
        /// <param name="userLevel">The user level.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the store user level was stored successfully.
        /// </returns>
        public bool SetStoreUserLevel(UserLevelType userLevel, byte callerId)
        {
            // Like the load level, a failed write propagates directly and the method never returns
            // false.
            WriteValue(_storeUserLevelObjectItem, (ushort)userLevel, callerId);
            return true;
        }

        #endregion public methods

        #region public methods - value items

        /// <summary>
        /// Gets the active set IDentifier value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The active set IDentifier value item.
        /// </returns>
        public ValueItem GetActiveSetIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_activeSetIdObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the automatic load set IDentifier value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The automatic load set IDentifier value item.
        /// </returns>
        public ValueItem GetAutoLoadSetIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_autoLoadSetIdObjectItem, updateFrequency, callerId);
        }

        #endregion public methods - value items

        #region DataMonitoring

        /// <summary>
        /// Inits the object items.
        /// </summary>
        /// <returns>
        ///  true if the object items were initialized successfully.
        /// </returns>
        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
            EFunctionsGroups functionsGroup = EFunctionsGroups.ParameterSets;

            // Clearing first matters, because the set-id map uses Add, and re-initializing without
            // the clear would throw on the duplicate keys.
            ResetObjectItems();

            // Only ArgumentException and ValueItemException are caught below; any other exception
            // from the repository leaves this method with the items it had already assigned.
            Exception exception = null;

            // The lookups run in order, and one failure abandons the rest, so the object is never
            // left half-initialized: the reset below clears what had been assigned.
            try
            {
                _activeSetIdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsActiveSetId);

                _verifySetIdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsVerifySetId);

                _loadObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsLoad);

                _storeObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsStore);

                _copySourceObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsCopySource);

                _copyTargetObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsCopyTarget);

                _deleteObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsDelete);

                _commandStatusObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsCommandStatus);

                _commandStatusDetail1ObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsCommandStatusDetail1);

                _commandStatusDetail2ObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsCommandStatusDetail2);

                _commandStatusDetail3ObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsCommandStatusDetail3);

                _autoLoadSetIdObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsAutoLoadSetId);

                _activeSetNameObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsActiveName);

                _storeDefaultObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsStoreDefault);

                _loadUserLevelObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsLoadUserLevel);

                _storeUserLevelObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ParameterSetsStoreUserLevel);

                // Digital input-controlled parameter sets
                var setIdMappingObjectItem = objectItemRepository.GetDeviceObjectItem(
                   DeviceType, functionsGroup, EFunctionObject.ParameterSetsSetIdDIBoth);
                // Keys are (pin 4, pin 5) states: Inactive/Inactive goes to the DIBoth item, Active/Inactive to
                // DIRising, Inactive/Active to DIFalling and Active/Active to DIToggle.
                _setIdMappingObjectItems.Add(new Tuple<DigitalInputOutputState, DigitalInputOutputState>(
                    DigitalInputOutputState.Inactive, DigitalInputOutputState.Inactive), setIdMappingObjectItem);

                setIdMappingObjectItem = objectItemRepository.GetDeviceObjectItem(
                    DeviceType, functionsGroup, EFunctionObject.ParameterSetsSetIdDIRising);
                _setIdMappingObjectItems.Add(new Tuple<DigitalInputOutputState, DigitalInputOutputState>(
                    DigitalInputOutputState.Active, DigitalInputOutputState.Inactive), setIdMappingObjectItem);

                setIdMappingObjectItem = objectItemRepository.GetDeviceObjectItem(
                    DeviceType, functionsGroup, EFunctionObject.ParameterSetsSetIdDIFalling);
                _setIdMappingObjectItems.Add(new Tuple<DigitalInputOutputState, DigitalInputOutputState>(
                    DigitalInputOutputState.Inactive, DigitalInputOutputState.Active), setIdMappingObjectItem);

                setIdMappingObjectItem = objectItemRepository.GetDeviceObjectItem(
                    DeviceType, functionsGroup, EFunctionObject.ParameterSetsSetIdDIToggle);
                _setIdMappingObjectItems.Add(new Tuple<DigitalInputOutputState, DigitalInputOutputState>(
                    DigitalInputOutputState.Active, DigitalInputOutputState.Active), setIdMappingObjectItem);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            // On failure every item is cleared and false is returned, so later calls use null
            // items instead of a partial set.
            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // The map is cleared together with the single items, so a reset object accepts no
            // pin-state pair.
            _setIdMappingObjectItems.Clear();
            _activeSetIdObjectItem = null;
            _verifySetIdObjectItem = null;
            _loadObjectItem = null;
            _storeObjectItem = null;
            _copySourceObjectItem = null;
            _copyTargetObjectItem = null;
            _deleteObjectItem = null;
            _commandStatusObjectItem = null;
            _commandStatusDetail1ObjectItem = null;
            _commandStatusDetail2ObjectItem = null;
            _commandStatusDetail3ObjectItem = null;
            _autoLoadSetIdObjectItem = null;
            _activeSetNameObjectItem = null;
            _storeDefaultObjectItem = null;
            _loadUserLevelObjectItem = null;
            _storeUserLevelObjectItem = null;
        }
        #endregion DataMonitoring

        #region private methods

        /// <summary>
        /// Sets the source set identifier.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the source set identifier was stored successfully.
        /// </returns>
        private bool SetSourceSetId(ushort setId, byte callerId)
        {
            // The result is never false; a failed write throws, and CopyParameterSet catches only
            // ETalkResultGeneralIntProblem.
            WriteValue(_copySourceObjectItem, setId, callerId);
            return true;
        }

        /// <summary>
        /// Stores the parameter set.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set was stored successfully.
        /// </returns>
        private bool StoreParameterSet(ushort setId, byte callerId)
        {
            // After a failed store write the status is read; Success still yields true, and any
            // other status is logged and thrown as ParameterSetException.
            try
            {
                WriteValue(_storeObjectItem, setId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            var commandStatus = GetCommandStatusInformation(callerId);
            var result = commandStatus.Result;
            if (result == ParameterSetCommandResult.Success)
                return true;

            var resultDescription = $"Error storing parameter set #{setId}. Command status: {commandStatus})";
            Logger.LogError(resultDescription);
            throw new ParameterSetException($"Error storing the parameter set with id {setId}.", result);
        }

        /// <summary>
        /// Stores the default set identifier.
        /// </summary>
        /// <param name="setId">The set identifier.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set was stored successfully.
        /// </returns>
        private bool StoreDefaultParameterSet(ushort setId, byte callerId)
        {
            // The default-store uses its own command item but the same status handling, and throws
            // the same message as a normal store.
            try
            {
                WriteValue(_storeDefaultObjectItem, setId, callerId);
                return true;
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultGeneralIntProblem)
            {
                // go and read the command status variable to get detailed information
            }

            var commandStatus = GetCommandStatusInformation(callerId);
            var result = commandStatus.Result;
            if (result == ParameterSetCommandResult.Success)
                return true;

            var resultDescription = $"Error storing default parameter set #{setId}. Command status: {commandStatus})";
            Logger.LogError(resultDescription);
            throw new ParameterSetException($"Error storing the parameter set with id {setId}.", result);
        }

        /// <summary>
        /// Gets the name of the parameter set.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The name of the active parameter set.
        /// </returns>
        private string GetParameterSetName(byte callerId)
        {
            // Returns the active set name as read from the same item that SetParameterSetName
            // writes before a store.
            string name = String.Empty;
            ReadValue(_activeSetNameObjectItem, ref name, callerId);
            return name;
        }

        /// <summary>
        /// Sets the name of the parameter set.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        ///  true if the parameter set name was set successfully.
        /// </returns>
        /// <exception cref="ArgumentNullException">name</exception>
        private bool SetParameterSetName(string name, byte callerId)
        {
            // Null is refused before the device write. An empty string is passed on as given.
            if (name == null) 
            { 
                throw new ArgumentNullException(nameof(name));
            }

            WriteValue(_activeSetNameObjectItem, name, callerId);
            return true;
        }

        /// <summary>
        /// Gets the command status.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The command status.
        /// </returns>
        private ParameterSetCommandResult GetCommandStatus(byte callerId)
        {
            // InternalError is the start value and also the fallback from ParseEnum, so an unknown
            // status code goes to the default branches of the callers and ends in an exception.
            ushort result = (ushort)ParameterSetCommandResult.InternalError;
            ReadValue(_commandStatusObjectItem, ref result, callerId);
            return EnumParser.ParseEnum(result, ParameterSetCommandResult.InternalError);
        }

        /// <summary>
        /// Gets the command status detail1.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The command status detail1.
        /// </returns>
        private uint GetCommandStatusDetail1(byte callerId)
        {
            // The value stays 0 only when the read returns without writing it. A detail item
            // missing from the device ends in ETalkResultParameterNotExist, which the caller handles.
            uint returnValue = 0;
            ReadValue(_commandStatusDetail1ObjectItem, ref returnValue, callerId);
            return returnValue;
        }

        /// <summary>
        /// Gets the command status detail2.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The command status detail2.
        /// </returns>
        private uint GetCommandStatusDetail2(byte callerId)
        {
            uint returnValue = 0;
            ReadValue(_commandStatusDetail2ObjectItem, ref returnValue, callerId);
            return returnValue;
        }

        /// <summary>
        /// Gets the command status detail3.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The command status detail3.
        /// </returns>
        private uint GetCommandStatusDetail3(byte callerId)
        {
            uint returnValue = 0;
            ReadValue(_commandStatusDetail3ObjectItem, ref returnValue, callerId);
            return returnValue;
        }

        /// <summary>
        /// Gets the command status and its details.
        /// </summary>
        /// <param name="callerId">Id returned from the LockDevice call.</param>
        /// <returns>
        /// The command status information.
        /// </returns>
        private IParameterSetCommandStatusInformation GetCommandStatusInformation(byte callerId)
        {
            // The main status is read outside the try so it is always returned; only the detail
            // reads may fail, and a missing detail item (ETalkResultParameterNotExist) falls back to a status
            // without details, while any other read error still propagates.
            var commandStatus = GetCommandStatus(callerId);

            try
            {
                var detail1 = GetCommandStatusDetail1(callerId);
                var detail2 = GetCommandStatusDetail2(callerId);
                var detail3 = GetCommandStatusDetail3(callerId);
                return new ParameterSetCommandStatusInformation(commandStatus, detail1, detail2, detail3);
            }
            catch (ValueItemException exception) when (exception.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // Ignore that data is not available
            }

            // This is reached only when a detail item is missing; the status is then reported
            // without details, so a Detail3 check sees null.
            return new ParameterSetCommandStatusInformation(commandStatus);
        }

        #endregion private methods
    }
}
