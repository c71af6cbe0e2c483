using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl
{
    /// <summary>
    /// Exposes the device-side stack of battery cycle actions through single registers. Reading
    /// first or next moves the device's current action, and the type, function and argument
    /// registers then refer to that current action. Order of calls therefore matters.
    /// </summary>
    public class BatControlActionConfig
        : DataMonitoring
        , IBatControlActionConfig
        , IBatControlActionConfigMonitoring
    {
        /// <summary>
        /// The system argument is unused. The device and board are always the local ones.
        /// </summary>
        public BatControlActionConfig(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                      ITopConIo topConIo, ISystem system)
            : base(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
            // A failure here is not reported to the caller. The instance keeps null items and
            // every later read or write uses them.
            InitObjectItems();
        }

        private IDeviceObjectItem _firstActionObjectItem;
        private IDeviceObjectItem _nextActionObjectItem;
        private IDeviceObjectItem _newActionObjectItem;
        private IDeviceObjectItem _actionTypeObjectItem;
        private IDeviceObjectItem _actionFunctionObjectItem;
        private IDeviceObjectItem _actionFirstArgumentIdObjectItem;
        private IDeviceObjectItem _actionNextArgumentIdObjectItem;
        private IDeviceObjectItem _actionNewArgumentIdObjectItem;
        private IDeviceObjectItem _actionArgumentValueObjectItem;

        /// <summary>
        /// Gets the object items.
        /// </summary>
        public override bool InitObjectItems()
        {
            var repository = DeviceObjectItemRepository.Instance;
            Exception initObjectException = null;

            try
            {
                // Fields are cleared before the new lookups start, so a repeated call never keeps
                // items from an earlier successful run.
                ResetObjectItems();

                // All nine items belong to the cycle action configuration group.
                var functionsGroup = EFunctionsGroups._800_2_BatChCycleActionConfiguration;

                _firstActionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_First);

                _nextActionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_Next);

                _newActionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_New);
                
                _actionTypeObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_ActionType);
                
                _actionFunctionObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_ActionFunction);

                _actionFirstArgumentIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_ActionArgIDFirst);

                _actionNextArgumentIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_ActionArgIDNext);

                _actionNewArgumentIdObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_ActionArgIDNew);

                _actionArgumentValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject._800_2_IBatCycle_CycleActionConfig_ActionArgValue);
            }
            catch (ArgumentException exception)
            {
                initObjectException = exception;
            }
            catch (ValueItemException exception)
            {
                initObjectException = exception;
            }

            if (initObjectException != null)
            {
                // Failure leaves every item null, not a partial set.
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
            _firstActionObjectItem = null;
            _nextActionObjectItem = null;
            _newActionObjectItem = null;
            _actionTypeObjectItem = null;
            _actionFunctionObjectItem = null;
            _actionFirstArgumentIdObjectItem = null;
            _actionNextArgumentIdObjectItem = null;
            _actionNewArgumentIdObjectItem = null;
            _actionArgumentValueObjectItem = null;
        }

        /// <summary>
        /// Retrieves the first cycle action configuration.
        /// A check if the action config is available has to be done after the retrieve call. The success code delivered
        /// to the control loop is useless as the firmware process is triggered.
        /// </summary>
        /// <returns>
        /// index as Int16, -1 if 
        /// 	&lt; 0 if Cycle Action Config Stack not available
        /// 	or result of InsertModel:
        ///     &lt; 0 if error
        ///     = 0 no action config available
        ///        &gt; 0 action config available for this index
        /// </returns>
        public Int16 GetFirstAction(byte callerId)
        {
            // Starts at -1 so that, if the read leaves the value untouched, the caller sees the
            // "not available" sign instead of 0, which means "no action". Per the summary, the
            // value only shows that the retrieval was triggered. Availability has to be checked
            // afterwards.
            short firstAction = -1;
            // This read has a side effect on the device: it selects the first action as the
            // current one for the type, function and argument reads that follow.
            ReadValue(_firstActionObjectItem, ref firstAction, callerId);
            return firstAction;
        }

        /// <summary>
        /// Retrieves the next cycle action configuration.
        /// A check if the action config is available has to be done after the retrieve call. The success code delivered
        /// to the control loop is useless as the firmware process is triggered.
        /// </summary>
        /// <returns>
        /// index as Int16, -1 if
        /// 	&lt; 0 if Cycle Action Config Stack not available
        /// 	or result of InsertModel:
        ///     &lt; 0 if error
        ///     = 0 no action config available
        ///        &gt; 0 action config available for this index
        /// </returns>
        public Int16 GetNextAction(byte callerId)
        {
            // Same -1 convention as GetFirstAction. The device advances from the current action,
            // so GetFirstAction has to run before the first call.
            short nextAction = -1;
            ReadValue(_nextActionObjectItem, ref nextAction, callerId);
            return nextAction;
        }

        /// <summary>
        /// Writes the new action.
        /// </summary>
        public void SetNewAction(byte callerId)
        {
            // The written value 1 acts as a trigger for creating an action. Type, function and
            // arguments are set separately afterwards.
            Int16 newAction = 1;
            WriteValue(_newActionObjectItem, newAction, callerId);
        }

        /// <summary>
        /// Gets the action type of the current stored action description
        /// </summary>
        public ActionType GetActionType(byte callerId)
        {
            // Starts at 0, so an unfilled read casts to whatever ActionType member has value 0. No
            // range check is made before the cast.
            ushort type = 0;
            ReadValue(_actionTypeObjectItem, ref type, callerId);
            return (ActionType)type;
        }

        /// <summary>
        /// Sets the action type which describes the meaning of this action (subsystem/channel etc.).
        /// This is only chosen by the user / not necessarily by the operating task.
        /// </summary>
        /// <param name="actionType">actionType</param>
        public void SetActionType(ActionType actionType, byte callerId)
        {
            // The enum is written as its underlying value truncated to 16 bits, so the enum values
            // must fit in a ushort.
            var action = (ushort)actionType;
            WriteValue(_actionTypeObjectItem, action, callerId);
        }

        /// <summary>
        /// Gets the action function of the current stored action description
        /// </summary>
        public ActionFunction GetActionFunction(byte callerId)
        {
            // As with the type, the raw word is cast without validating it against defined
            // ActionFunction values.
            ushort function = 0;
            ReadValue(_actionFunctionObjectItem, ref function, callerId);
            return (ActionFunction)function;
        }

        /// <summary>
        /// Sets the action function which defines the action type of the action
        /// </summary>
        /// <param name="function">function</param>
        public void SetActionFunction(ActionFunction function, byte callerId)
        {
            var action = (ushort)function;
            WriteValue(_actionFunctionObjectItem, action, callerId);
        }

        /// <summary>
        /// Retrieves the index of the first argument which belongs to the currently retrieved action description argument
        /// list (-1 if none).
        /// </summary>
        public ActionFunctionArgumentIDRead GetActionFirstArgumentId(byte callerId)
        {
            // Starts at -1, the documented "no argument" value, so an unfilled read also reports
            // that there are no arguments.
            short argId = -1;
            ReadValue(_actionFirstArgumentIdObjectItem, ref argId, callerId);
            return (ActionFunctionArgumentIDRead)argId;
        }

        /// <summary>
        /// Retrieves the next argument id which belongs to the action description currently retrieved.
        /// </summary>
        public ActionFunctionArgumentIDRead GetActionNextArgumentId(byte callerId)
        {
            // Call only after GetActionFirstArgumentId for the same action. Each call advances
            // through that action's argument list, and -1 marks the end.
            short argId = -1;
            ReadValue(_actionNextArgumentIdObjectItem, ref argId, callerId);
            return (ActionFunctionArgumentIDRead)argId;
        }

        /// <summary>
        /// The ID given using SetActionNewArgumentId defines which cycle function argument is set/stored with
        /// SetActionArgumentValue,
        /// if no ID has been set no argument is set with SetActionArgumentValue.
        /// </summary>
        /// <param name="argumentId">argumentId</param>
        public void SetActionNewArgumentId(ActionFunctionArgumentID argumentId, byte callerId)
        {
            // The writing side uses ActionFunctionArgumentID as an unsigned word, while reads
            // return ActionFunctionArgumentIDRead from a signed word. The two enums are cast
            // separately.
            ushort arg = (ushort)argumentId;
            WriteValue(_actionNewArgumentIdObjectItem, arg, callerId);
        }

        /// <summary>
        /// Sets the function argument given by ID with SetActionNewArgumentId to the value given with argumentValue.
        /// The value of this argument is only relevant if all relevant arguments have been set and then the action
        /// description is passed to the function.
        /// </summary>
        /// <param name="argumentValue">argumentValue</param>
        public void SetActionArgumentValue(float argumentValue, byte callerId)
        {
            // Order matters: SetActionNewArgumentId must be called first, because this value is
            // stored against the argument id most recently selected.
            WriteValue(_actionArgumentValueObjectItem, argumentValue, callerId);
        }

        /// <summary>
        /// After the cycle action configuration has been retrieved with GetNextAction the value of the latest
        /// retrieved action configuration argument will be returned. The corresponding ID can be obtained with
        /// GetActionFirstArgumentId
        /// or GetActionNextArgumentId
        /// </summary>
        public float GetActionArgumentValue(byte callerId)
        {
            // The value belongs to the argument most recently returned by the first or next
            // argument id read, so read the id before the value.
            var argValue = default(float);
            ReadValue(_actionArgumentValueObjectItem, ref argValue, callerId);
            return argValue;
        }

        /// <summary>
        /// Gets the first cycle action result value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <remarks>
        /// A check if the action config is available has to be done after the retrieve call. The success code
        /// delivered to the control is useless as the firmware process is triggered. In case of an error an error value
        /// is recorded.
        /// </remarks>
        public ValueItem GetFirstActionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Monitoring this item performs the same read on the device, so polling it can move
            // the current action as a direct GetFirstAction call does.
            return GetValueItem(_firstActionObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the next cycle action result value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <remarks>
        /// A check if the action config is available has to be done after the retrieve call. The success code
        /// delivered to the control is useless as the firmware process is triggered. In case of an error an error value
        /// is recorded.
        /// </remarks>
        public ValueItem GetNextActionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Polling this item at an update frequency repeatedly advances through the action
            // stack.
            return GetValueItem(_nextActionObjectItem, updateFrequency, callerId);
        }
        
        /// <summary>
        /// Gets the new action value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetNewActionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // Monitors the trigger register written by SetNewAction.
            return GetValueItem(_newActionObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the action type value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetActionTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_actionTypeObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the action function value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetActionFunctionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_actionFunctionObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the action first argument id value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetActionFirstArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_actionFirstArgumentIdObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the action next argument id value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetActionNextArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_actionNextArgumentIdObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the action new argument id value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetActionNewArgumentIdValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_actionNewArgumentIdObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the action argument value value item.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        public ValueItem GetActionArgumentValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            // The argument value register serves both roles. It holds the last written value while
            // configuring and the last retrieved argument's value after a read.
            return GetValueItem(_actionArgumentValueObjectItem, updateFrequency, callerId);
        }
     }
}
