/*
 * Turns a sequence domain model into an ordered series of single-value configuration calls on four
 * injected config interfaces, and reads the sequence run state through a fifth. WriteSequence is
 * the entry point. After a Stopped check it opens a new sequence, then writes name, start mode and
 * repetitions, then sequence actions, then sequence or-stop-criteria, and finally every block with
 * its arguments, actions and its own or-stop-criteria. Within each element the "new" call comes
 * first and the setters for that element follow. All methods share counters for reads, writes and
 * created blocks, plus ObjectDirectoryActiveCommand and progress flags, and these feed every log
 * line and error message. Failures are logged and rethrown as BatControlConfigException, which
 * gains one more wrapping level for each catching layer it passes.
 */
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Logging;
using Ixmeto.G5.ApplicationLogic.BatControl.Exceptions;
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using Ixmeto.G5.ApplicationLogic.BatControl.Creator;


namespace Ixmeto.G5.ApplicationLogic.BatControl;

/// <summary>
/// Control interface for the bat control functionality of the firmware.
/// This interface follows the singleton pattern. The fwBatControlFunctionTransfer
/// controls the precess of writing and loading and running the various firmware 
/// bat control structures.
/// The following structures are transferred:
/// Block:          
///                 A sequence
///                 can have none to many blocks.
/// Actions:        
///                 Can be none to several. They are attached to a block or
///                 to a stop criterion.
/// 
/// OrStopCriterion:
///                 A block can have several or crit ia connected to logically or. 
/// StopCriterion:
///                Each or citeria can have several and stop criteria. They are
///                connected logically and.
/// 
/// 
/// if (orStopCriteria1 == true and (and-stopCriterion1 == true or 
///                                       and-stopCriterion2 == true or
///                                       and-stopCriterion3 == true) or
/// if (orStopCriteria2 == true and (and-stopCriterion4 == true or 
///                                       and-stopCriterion5 == true ) )
/// 
/// then {execute actions and block}
/// 
/// To control this execution style the details of the mvpaFwLipg4RxL_eval.pdf of 
/// the firmware needs to be taken into account.
/// 
///       
/// </summary>
public class DomainModelFirmwareTransfer : IDomainModelFirmwareTransfer
{
    /// <summary>
    /// Target width for log titles. ObjectDirectoryActiveCommand is padded with
    /// LogMessageConstants.Dot up to 63 characters, so the counters printed after it start in the
    /// same column. PadRight never shortens a string, so a longer title is kept whole and shifts
    /// that line. Example: "WriteActions" has 12 characters and gets 51 fill characters;
    /// "BatControlActionConfig.SetActionNewArgumentId" has 45 and gets 18.
    /// </summary>
    private const int objectDirectoryActiveCommandMaxLength = 63;

    /// <summary>
    /// Logger taken once per instance from BatControlDomainModelLogging.Instance; all three Log
    /// overloads at the end of the class write through it and nothing else.
    /// </summary>
    private readonly ILogging _logger = BatControlDomainModelLogging.Instance.AssemblyLogger;
    /// <summary>
    /// Gate read by every Log overload; it is set only here, so every call to Log reaches the level
    /// switch.
    /// </summary>
    private readonly bool _doLog = true;

    /// <summary>
    /// Constructor: initializes config and run interfaces.
    /// </summary>
    /// <param name="batControlActionConfig"></param>
    /// <param name="batControlBlockConfig"></param>
    /// <param name="batControlSequenceConfig"></param>
    /// <param name="batControlSequenceRun"></param>
    /// <param name="batControlStopCriterionConfig"></param>
    /// <exception cref="ArgumentNullException"> raised in case on interface is null</exception>
    public DomainModelFirmwareTransfer(
        IBatControlActionConfig batControlActionConfig,
        IBatControlBlockConfig batControlBlockConfig,
        IBatControlSequenceConfig batControlSequenceConfig,
        IBatControlSequenceRun batControlSequenceRun,
        IBatControlStopCriterionConfig batControlStopCriterionConfig)
    {
        // The checks run in parameter order and stop at the first null. If both
        // batControlActionConfig and batControlSequenceRun are null, only the first is reported.
        // Each exception is logged at Error before it is thrown, so the failure is in the log even
        // when the caller catches it.
        if (batControlActionConfig == null)
        {
            var argumentNullException = new ArgumentNullException("Constructor in class 'DomainModelFirmwareTransfer' 'batControlActionConfig' is null.");
            Log(argumentNullException, LoggingLevels.Error);
            throw argumentNullException;
        }
        else
        {
            BatControlActionConfig = batControlActionConfig;
        }

        if (batControlBlockConfig == null)
        {
            var argumentNullException = new ArgumentNullException("Constructor in class 'DomainModelFirmwareTransfer' 'batControlBlockConfig' is null.");
            Log(argumentNullException, LoggingLevels.Error);
            throw argumentNullException;
        }
        else
        {
            BatControlBlockConfig = batControlBlockConfig;
        }

        if (batControlSequenceConfig == null)
        {
            var argumentNullException = new ArgumentNullException("Constructor in class 'DomainModelFirmwareTransfer' 'batControlSequenceConfig' is null.");
            Log(argumentNullException, LoggingLevels.Error);
            throw argumentNullException;
        }
        else
        {
            BatControlSequenceConfig = batControlSequenceConfig;
        }

        if (batControlSequenceRun == null)
        {
            var argumentNullException = new ArgumentNullException("Constructor in class 'DomainModelFirmwareTransfer' 'batControlSequenceRun' is null.");
            Log(argumentNullException, LoggingLevels.Error);
            throw argumentNullException;
        }
        else
        {
            BatControlSequenceRun = batControlSequenceRun;
        }

        if (batControlStopCriterionConfig == null)
        {
            var argumentNullException = new ArgumentNullException("Constructor in class 'DomainModelFirmwareTransfer' 'batControlStopCriterionConfig' is null.");
            Log(argumentNullException, LoggingLevels.Error);
            throw argumentNullException;
        }
        else
        {
            // Once this line runs, all five get-only properties hold non-null interfaces. Nothing
            // in the class reassigns them, so the later methods call through them without checking
            // for null.
            BatControlStopCriterionConfig = batControlStopCriterionConfig;
        }
    }
    /// <summary>
    /// Expose interface for the configuration of the action control in the firmware.
    /// </summary>
    public IBatControlActionConfig BatControlActionConfig { get; }

    /// <summary>
    /// Expose interface for the configuration of the block control in the firmware.
    /// </summary>
    public IBatControlBlockConfig BatControlBlockConfig { get; }

    /// <summary>
    /// Expose interface for the configuration of the sequence control in the firmware.
    /// </summary>
    public IBatControlSequenceConfig BatControlSequenceConfig { get; }

    /// <summary>
    /// Expose interface for the running the sequence control and reading the actual 
    /// running state of the code in the firmware.
    /// </summary>
    public IBatControlSequenceRun BatControlSequenceRun { get; }

    /// <summary>
    /// Expose interface for the configuration of the of the stop criterion control in the firmware.
    /// </summary>
    public IBatControlStopCriterionConfig BatControlStopCriterionConfig { get; }

    /// <summary>
    /// Attribut offers the active command called in the transfer domain model.
    /// </summary>
    public string ObjectDirectoryActiveCommand { get; private set; } = string.Empty;

    /// <summary>
    /// Attribut provided by domain model to return the number of blocks that were created 
    /// for the transfer to the lithium power module.
    /// </summary>
    public ushort BlockCreatedCount { get; private set; } = 0;

    /// <summary>
    /// Attribut provided by domain model to return the number of blocks that were read 
    /// from the lithium power module as result of the transfer business functionality.
    /// </summary>
    public ushort BlockReadCount { get; private set; } = 0;

    /// <summary>
    /// Attribut provided by domain model to return the number of read access to the 
    /// interface level of the lithium power module object directory as a result of the 
    /// transfer to the lithium power module business functionality.
    /// </summary>
    public ushort ObjectDirectoryReadAccessCount { get; private set; } = 0;

    /// <summary>
    /// Attribut provided by domain model to return the number of write access to the 
    /// interface level of the lithium power module object directory as a result of the 
    /// transfer to the lithium power module business functionality.
    /// </summary>
    public ushort ObjectDirectoryWriteAccessCount { get; private set; } = 0;

    /// <summary>
    /// Attribut is true when block writing to firmware is in progress
    /// </summary>
    public bool WriteBlocksInProgress { get; private set; } = false;

    /// <summary>
    /// Attribut is true when sequence writing to firmware has an error
    /// </summary>
    public bool WriteSequenceError { get; private set; } = false;

    /// <summary>
    /// Attribut is true when sequence writing to firmware is in progress
    /// </summary>
    public bool WriteSequenceInProgress { get; private set; } = false;

    /// <summary>
    /// Attribut is true when sequence writing to firmware was successful
    /// </summary>
    public bool WriteSequenceSuccessful { get; private set; } = false;

    /// <summary>
    /// Returns true when flanged scaling for functionArgumentValueToCheck is needed
    /// </summary>
    /// <param name="blockFunctionArgumentID"></param>
    /// <returns></returns>
    public bool BlockFunctionValueRequiresScaling(BlockFunctionArgumentID blockFunctionArgumentID)
    {

        // Decides whether WriteBlockArgumentValuePair must run a value through
        // BlockFunctionValueScaleToFWNeeds before writing it.
        bool functionArgumentValueToCheckNeedsScaling;


        // ReductionFactor is the only ID that maps to true; every other ID, None included, is
        // written as given. This list must match the ID tested in
        // BlockFunctionValueScaleToFWNeeds, otherwise a value would be flagged for scaling and
        // then come back unchanged.
        switch (blockFunctionArgumentID)
        {
            case BlockFunctionArgumentID.ReductionFactor:
                functionArgumentValueToCheckNeedsScaling = true;
                break;
            default:
                functionArgumentValueToCheckNeedsScaling = false;
                break;
        }


        return functionArgumentValueToCheckNeedsScaling;
    }

    /// <summary>
    /// Scales a relative setpoint given in percent to the range 0..1 expected by the firmware.
    /// Other arguments are returned unchanged.
    /// </summary>
    /// <param name="blockFunctionArgumentID"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public double BlockFunctionValueScaleToFWNeeds(BlockFunctionArgumentID blockFunctionArgumentID, double value)
    {
        // Starts at 0 so that the non-positive branch can return it directly as the lower clamp.
        double scaledValue = 0d;

        if (blockFunctionArgumentID == BlockFunctionArgumentID.ReductionFactor)
        {
            // Lower clamp: -5 and 0 both give 0. NaN fails this test and the upper one, so it
            // reaches the division and comes back as NaN.
            if (value <= 0d)
            {
                return scaledValue;
            }

            // Upper clamp: 100 and 250 both give 1. Anything strictly between is divided by 100,
            // so 37.5 becomes 0.375.
            if (value >= 100d)
            {
                scaledValue = 1d;
            }
            else
            {
                scaledValue = value / 100d;
            }

            return scaledValue;
        }

        // Any other argument ID returns its value untouched, so calling this without first asking
        // BlockFunctionValueRequiresScaling gives the same result as not calling it.
        return value;
    }

    /// <summary>
    /// Returns a sequence of actions
    /// </summary>
    /// <param name="actions"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public List<IAction> CondenseActions(List<IAction> actions)
    {
        // A null list sets the active command to "CondenseActions", logs the write and block
        // counters at Error, and throws ArgumentNullException. WriteActions rejects null before it
        // calls this, so only direct callers reach this branch.
        if(actions is null)
        {
            ObjectDirectoryActiveCommand = $"{nameof(CondenseActions)}";
            string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
            var message = $"{objDirTitle} actions is null. ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // hasSyncExec and syncExecAction record the first DigitalOutput action. Its Function and
        // ActionType become those of the merged action. Later DigitalOutput actions add only their
        // arguments, and their own type is ignored.
        var hasSyncExec = false;
        var condensedActionList = new List<IAction>();
        var actionCreator = new ActionCreator();

        IAction? syncExecAction = null;

        // Collects the arguments of all DigitalOutput actions into one table. Each key may appear
        // only once across all of them.
        var condensedActionArgumentDictionary = new Dictionary<ActionFunctionArgumentID, double>();

        
        // Example: [A: DigitalOutput {k1: 1}, B: other, C: DigitalOutput {k2: 0}] yields [merged
        // DigitalOutput {k1: 1, k2: 0}, B]. Actions of other functions keep their relative order
        // after the merged one.
        foreach (IAction action in actions)
        {
            if (action.Function == ActionFunction.DigitalOutput)
            {
                // Only the first DigitalOutput action is kept as the template; the flag stays true
                // for the rest of the loop.
                if(hasSyncExec == false)
                {
                    hasSyncExec = true;
                    syncExecAction = action;
                }

                ObjectDirectoryActiveCommand = $"{nameof(CondenseActions)}";
                string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);

                // Arguments are taken in each action's table enumeration order, and actions are
                // taken in list order, so the merged table lists A's keys before C's.
                foreach (var actionArgumentValuePair in action.ActionArgumentValueTable)
                {
                    // A key already added by an earlier DigitalOutput action ends the whole
                    // condense with an exception naming that key. For example, A {k1: 1} and C
                    // {k1: 0} throw at C's k1 instead of one value winning. WriteActions condenses
                    // before its first write, so nothing of that list reaches the firmware.
                    if(condensedActionArgumentDictionary.ContainsKey(actionArgumentValuePair.Key) == false)
                    {
                        condensedActionArgumentDictionary.Add(actionArgumentValuePair.Key, actionArgumentValuePair.Value);
                        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' actionArgumentValuePair.Key/Value: '{actionArgumentValuePair.Key}' / '{actionArgumentValuePair.Value}'");
                    }
                    else
                    {
                        // The duplicate is reported as ArgumentNullException. WriteSequence
                        // catches that type, sets WriteSequenceError and rethrows it as
                        // BatControlConfigException.
                        var message = $"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' uses action.ActionArgumentValueTable.Key exists already in actionArgumentValueTable which should not happen. kVPair.Key: '{actionArgumentValuePair.Key}'";
                        Log(message, LoggingLevels.Error);
                        throw new ArgumentNullException(message);
                    }
                }
            }
            else
            {
                condensedActionList.Add(action);
            }
        }

        // A new list is returned only when at least one DigitalOutput action was seen. A
        // DigitalOutput action with an empty argument table still counts, and then yields a merged
        // action with no arguments.
        if(hasSyncExec)
        {
            // The merged action is built through ActionCreator from the template's function and
            // type plus the merged table. syncExecAction is non-null here because it is assigned
            // in the same branch that sets hasSyncExec.
            IAction singleSyncExecAction = actionCreator.SetActionFunction(syncExecAction.Function).
                                                         SetActionType(syncExecAction.ActionType).
                                                         SetActionArgumentValueTable(condensedActionArgumentDictionary).
                                                         CreateAction();
            // Index 0 makes the merged DigitalOutput action the first one that WriteActions
            // writes, wherever the first DigitalOutput action stood in the input.
            condensedActionList.Insert(0, singleSyncExecAction);
            return condensedActionList;
        }

        // With no DigitalOutput action the caller's own list instance comes back, not a copy. The
        // separately filled condensedActionList is then dropped.
        return actions;
    }

    /// <summary>
    /// Returns the current state 'Unknown', 'Stopped', 'Paused', 'Running' of the business logic 
    /// command of the firmware (LIPG-4xL).
    /// </summary>
    /// <param name="throwExceptionWhenNoAccess"> true: Execption 'BatControlConfigException' is thrown if access to infromation is not possible.</param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException">will be thrown if throwExceptionWhenNotStopped is true </exception>
    public SequenceState GetSequenceState(
        bool throwExceptionWhenNoAccess = false)
    {
        // Unknown is the fallback. When the read throws and throwExceptionWhenNoAccess is false,
        // the error is logged and Unknown is returned, which looks the same as a real Unknown
        // read.
        SequenceState sequenceState = SequenceState.Unknown;

        try

        {
            // The read counter goes up only after GetSequenceRunState returns, so failed reads are
            // not counted and the catch messages show the count before this attempt.
            sequenceState = BatControlSequenceRun.GetSequenceRunState();
            ObjectDirectoryReadAccessCount++;
        }
        catch (ArgumentNullException argNullEx)
        {
            // The three catch blocks differ only in the exception type named in the message. Each
            // one logs at Error, and when the flag is set it throws BatControlConfigException with
            // the original as inner exception.
            var message = $"GetSequenceState() called GetSequenceRunState() caught '{nameof(argNullEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            if (throwExceptionWhenNoAccess == true)
            {
                throw new BatControlConfigException(message, argNullEx);
            }
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"GetSequenceState() called GetSequenceRunState() caught '{nameof(valueItemEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            if (throwExceptionWhenNoAccess == true)
            {
                throw new BatControlConfigException(message, valueItemEx);
            }
        }
        catch (Exception ex)
        {
            var message = $"GetSequenceState() called GetSequenceRunState() caught '{nameof(ex)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            if (throwExceptionWhenNoAccess == true)
            {
                throw new BatControlConfigException(message, ex);
            }
        }
        // Reached after a successful read, or after a failed one when the flag is false.
        return sequenceState;
    }

    /// <summary>
    /// Returns true (no exception thrown) if sequence state == SequenceState.Stopped, throws
    /// exception if parameter is true.
    /// </summary>
    /// <param name="throwExceptionWhenNotStopped"> true: Execption 'BatControlSequenceRunWrongStateException' is thrown if sequence state is not stopped.</param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException"> will be thrown if access is not possible </exception>
    /// <exception cref="BatControlSequenceRunWrongStateException"> will be thrown if target system has wrong state</exception>
    public bool IsSequenceStateStopped(bool throwExceptionWhenNotStopped = false)
    {
        // Starting at Unknown means that a failed read, when not thrown, falls through to the
        // state test below. That test logs a second message at Info and returns false.
        bool isSequenceStateStopped = false;
        SequenceState sequenceState = SequenceState.Unknown;

        try

        {
            // Counted like GetSequenceState: only a read that returns adds one to
            // ObjectDirectoryReadAccessCount. WriteSequence adds one read this way before it
            // writes anything.
            sequenceState = BatControlSequenceRun.GetSequenceRunState();
            ObjectDirectoryReadAccessCount++;
        }
        catch (ArgumentNullException argNullEx)
        {
            // With the flag true, a failed read throws BatControlConfigException here, before the
            // state test. The same flag therefore controls throwing on read failure and on a wrong
            // state.
            var message = $"IsSequenceStateStopped() called GetSequenceRunState() caught '{nameof(argNullEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            if (throwExceptionWhenNotStopped == true)
            {
                throw new BatControlConfigException(message, argNullEx);
            }
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"IsSequenceStateStopped() called GetSequenceRunState() caught '{nameof(valueItemEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            if (throwExceptionWhenNotStopped == true)
            {
                throw new BatControlConfigException(message, valueItemEx);
            }
        }
        catch (Exception ex)
        {
            var message = $"IsSequenceStateStopped() called GetSequenceRunState() caught '{nameof(ex)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            if (throwExceptionWhenNotStopped == true)
            {
                throw new BatControlConfigException(message, ex);
            }
        }

        // Only Stopped yields true. Paused, Running or Unknown log the actual state at Info, then
        // either return false or, with the flag set, throw
        // BatControlSequenceRunWrongStateException unwrapped.
        if (sequenceState == SequenceState.Stopped)
        {
            isSequenceStateStopped = true;
        }
        else
        {
            // The message carries both the expected and the actual state, plus the flag, so a log
            // line alone shows why the check failed.
            var message = $"{nameof(IsSequenceStateStopped)}() in class '{nameof(DomainModelFirmwareTransfer)}' is '{nameof(sequenceState)}' not SequenceState.{nameof(SequenceState.Stopped)} '{SequenceState.Stopped}' but '({sequenceState})' throwExceptionWhenNotStopped: '{throwExceptionWhenNotStopped}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}'";
            Log(message);
            if (throwExceptionWhenNotStopped == true)
            {
                throw new BatControlSequenceRunWrongStateException(message);
            }
        }

        return isSequenceStateStopped;
    }

    /// <summary>
    /// Returns true (no exception thrown) if sequence state == SequenceState.Unknown, throws
    /// exception if parameter is true.
    /// </summary>
    /// <param name="throwExceptionWhenNotUnknown"> true: Execption 'BatControlSequenceRunWrongStateException' is thrown if sequence state is not unknown.</param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException">will be thrown if there is no access to the read value </exception>
    public bool IsSequenceStateUnknown(bool throwExceptionWhenNotUnknown = false)
    {
        bool isSequenceStateUnknown = false;
        // Unlike the Stopped check, this fallback is Stopped. A failed read that is not thrown
        // therefore never passes as Unknown: it is logged, then the test below returns false.
        SequenceState sequenceState = SequenceState.Stopped;

        try
        {
            // A successful read adds one read access, as in the other two state methods.
            sequenceState = BatControlSequenceRun.GetSequenceRunState();
            ObjectDirectoryReadAccessCount++;
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"IsSequenceStateUnknown() called GetSequenceRunState() caught '{nameof(argNullEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            if (throwExceptionWhenNotUnknown == true)
            {
                throw new BatControlConfigException(message, argNullEx);
            }
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"IsSequenceStateUnknown() called GetSequenceRunState() caught '{nameof(valueItemEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            if (throwExceptionWhenNotUnknown == true)
            {
                throw new BatControlConfigException(message, valueItemEx);
            }
        }
        catch (Exception ex)
        {
            var message = $"IsSequenceStateUnknown() called GetSequenceRunState() caught '{nameof(ex)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ObjectDirectoryReadAccessCount: '{ObjectDirectoryReadAccessCount}' sequenceState: '{sequenceState}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            if (throwExceptionWhenNotUnknown == true)
            {
                throw new BatControlConfigException(message, ex);
            }
        }

        // Example: the firmware reports Running and the flag is false, giving an Info log naming
        // Running and the result false. If the firmware reports Unknown, the result is true
        // without the second log line.
        if (sequenceState == SequenceState.Unknown)
        {
            isSequenceStateUnknown = true;
        }
        else
        {
            var message = $"{nameof(IsSequenceStateUnknown)}() in class '{nameof(DomainModelFirmwareTransfer)}' is '{nameof(sequenceState)}' not SequenceState.{nameof(SequenceState.Unknown)} '{SequenceState.Unknown}' but '({sequenceState})' throwExceptionWhenNotUnknown: '{throwExceptionWhenNotUnknown}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}'";
            Log(message);
            if (throwExceptionWhenNotUnknown == true)
            {
                throw new BatControlSequenceRunWrongStateException(message);
            }
        }

        return isSequenceStateUnknown;
    }

    /// <summary>
    /// Writes the actions.
    /// </summary>
    /// <param name="action"> actions to be written</param>
    /// <exception cref="ArgumentNullException">is thrown when action parameter is null</exception>
    /// <exception cref="BatControlConfigException">raised when error occurs in firmware during execution</exception>
    public void WriteAction(IAction action)
    {
        // Checked before any write, so a null action leaves the firmware untouched and the
        // counters unchanged.
        if (action is null)
        {
            ObjectDirectoryActiveCommand = $"{nameof(DomainModelFirmwareTransfer)}.{nameof(WriteAction)}";
            string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
            var message = $"{objDirTitle} action is null. ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' WriteBlocksInProgress: '{WriteBlocksInProgress}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // SetNewAction comes first, then type, function and arguments. Example: an action with
        // three arguments costs 1 + 1 + 1 + 3 × 2 = 9 write accesses.
        WriteActionNew();

        WriteActionType(action.ActionType);

        WriteActionFunction(action.Function);

        // None of the four steps has a try/catch, so a failing setter throws its own exception
        // type out of WriteAction. A failure part way leaves the earlier steps written.
        WriteActionArguments(action.ActionArgumentValueTable);
    }

    /// <summary>
    /// Write a single action argument.
    /// </summary>
    /// <param name="actionArgumentID">actionArgumentID.</param>
    /// <param name="value">value</param>
    /// <exception cref="BatControlConfigException">error raised by attached code</exception>
    public void WriteActionArgument(ActionFunctionArgumentID actionArgumentID, double value)
    {
        // Each argument costs two writes, the ID first and then the value.
        // ObjectDirectoryActiveCommand is set before each call, so if the call throws, it names
        // that call, and WriteSequence uses it as the title of its error message.
        ObjectDirectoryActiveCommand = $"{nameof(BatControlActionConfig)}.{nameof(BatControlActionConfig.SetActionNewArgumentId)}";
        // The counter and the success log follow the call, so a throwing call is neither counted
        // nor logged as successful.
        BatControlActionConfig.SetActionNewArgumentId(actionArgumentID);
        ObjectDirectoryWriteAccessCount++;
        string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called successfully actionArgumentID: '{actionArgumentID}'");

        // The firmware value is single precision. Convert.ToSingle rounds the double to the
        // nearest float, and magnitudes beyond the float range become infinity.
        float floatValue = Convert.ToSingle(value);

        // The second write of the pair uses the same pattern: command name first, then the call,
        // then counter and log.
        ObjectDirectoryActiveCommand = $"{nameof(BatControlActionConfig)}.{nameof(BatControlActionConfig.SetActionArgumentValue)}";
        BatControlActionConfig.SetActionArgumentValue(floatValue);
        ObjectDirectoryWriteAccessCount++;
        objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called successfully floatValue: '{floatValue}' value: '{value}'");
    }

    /// <summary>
    /// Writes the actions arguments.
    /// </summary>
    /// <param name="argumentDictionary"> dictionary which contains the action id and the value.</param>
    /// <exception cref="ArgumentNullException"> dictionary is null</exception>
    public void WriteActionArguments(Dictionary<ActionFunctionArgumentID, double> argumentDictionary)
    {
        // Rejects a null table before any write. WriteAction passes
        // action.ActionArgumentValueTable here without checking it, so a null table on an action
        // ends up at this throw.
        if (argumentDictionary is null)
        {
            ObjectDirectoryActiveCommand = $"{nameof(DomainModelFirmwareTransfer)}.{nameof(WriteActionArguments)}";
            string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
            var message = $"{objDirTitle} argumentDictionary is null. ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // Pairs are written in the dictionary's enumeration order, two writes each. An empty table
        // writes nothing, and a failure part way leaves the earlier pairs written.
        foreach (KeyValuePair<ActionFunctionArgumentID, double> arg in argumentDictionary)
        {
            WriteActionArgument(arg.Key, arg.Value);
        }
    }

    /// <summary>
    /// Write single actionFunction.
    /// </summary>
    /// <param name="actionFunction"> action function according to business logic control.</param>
    public void WriteActionFunction(ActionFunction actionFunction)
    {
        // ObjectDirectoryActiveCommand is set before the call, so a throw leaves it naming
        // SetActionFunction. The counter and log run only when the call returns.
        ObjectDirectoryActiveCommand = $"{nameof(BatControlActionConfig)}.{nameof(BatControlActionConfig.SetActionFunction)}";
        BatControlActionConfig.SetActionFunction(actionFunction);
        ObjectDirectoryWriteAccessCount++;
        string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called successfully actionFunction: '{actionFunction}'");
    }

    /// <summary>
    /// Creates a new action in firmware and sets to default values.
    /// </summary>
    /// <exception cref="BatControlConfigException"></exception>
    public void WriteActionNew()
    {
        // WriteAction calls this before the type, function and argument setters. The counter and
        // the "called successfully" line follow only a call that returns, and a throw propagates
        // unwrapped.
        ObjectDirectoryActiveCommand = $"{nameof(BatControlActionConfig)}.{nameof(BatControlActionConfig.SetNewAction)}";
        BatControlActionConfig.SetNewAction();
        ObjectDirectoryWriteAccessCount++;
        string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called successfully {string.Empty}");
    }

    /// <summary>
    /// Writes the actions
    /// </summary>
    /// <param name="actions">actions to be written</param>
    /// <exception cref="ArgumentNullException">thrown when action parameter is null</exception>
    public void WriteActions(List<IAction> actions)
    {
        // actionsDoneCnt only feeds the log lines; it counts the actions that came back from
        // WriteAction in this call.
        ushort actionsDoneCnt = 0;
        string objDirTitle = string.Empty;

        if (actions is null)
        {
            ObjectDirectoryActiveCommand = $"{nameof(DomainModelFirmwareTransfer)}.{nameof(WriteActionArguments)}";
            objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
            var message = $"{objDirTitle} actions is null. ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' actionsDoneCnt: '{actionsDoneCnt}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // All DigitalOutput actions are merged before any write. A list therefore reaches the
        // firmware with at most one DigitalOutput action, placed first. A duplicate argument key
        // throws here, so nothing of the list is written.
        var condensedActionList = CondenseActions(actions);

        ObjectDirectoryActiveCommand = $"{nameof(WriteActions)}";
        objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
        Log($"{objDirTitle} Log Content of condensedActionList count: '{condensedActionList.Count}'");

        // The first pass only logs: function and argument count of each condensed action, numbered
        // from 1. The log thus shows the whole list even if a later write fails.
        ushort beforeCnt = 0;
        foreach (var action in condensedActionList)
        {
            beforeCnt++;
            ObjectDirectoryActiveCommand = $"{nameof(WriteActions)} {beforeCnt}:";
            objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
            Log($"{objDirTitle} action.Function: '{action.Function}' action.ActionArgumentValueTable.Count '{action.ActionArgumentValueTable.Count}'");
        }

        // The second pass writes each action in list order. An exception from WriteAction stops
        // the loop, and the earlier actions stay written.
        foreach (IAction action in condensedActionList)
        {
            WriteAction(action);
            actionsDoneCnt++;
            ObjectDirectoryActiveCommand = $"{nameof(WriteAction)}@ {nameof(WriteActions)}";
            objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
            Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' actionsDoneCnt: '{actionsDoneCnt}'successfull");
        }
    }

    /// <summary>
    /// Writes the action type (SignalExec, SYNCTRA, ASYNCTRA) to actual firmware block.
    /// </summary>
    /// <param name="actionType"></param>
    /// <exception cref="BatControlConfigException">error raised by attached code</exception>
    public void WriteActionType(ActionType actionType)
    {
        // Same pattern as the other action setters: command name, call, counter and log only on
        // return, and no exception wrapping.
        ObjectDirectoryActiveCommand = $"{nameof(BatControlActionConfig)}.{nameof(BatControlActionConfig.SetActionType)}";
        BatControlActionConfig.SetActionType(actionType);
        ObjectDirectoryWriteAccessCount++;
        string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called successfully actionType: '{actionType}'");
    }

    /// <summary>
    /// Writes the values of a complete domain block into the firmware.
    /// </summary>
    /// <param name="block"> block information of the domain model.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"> raised if parameter block is null</exception>
    /// <exception cref="BatControlConfigException">raised f lithium power module bat control firmware writing error occured</exception>
    public bool WriteBlock(IBlock block)
    {
        // Returns the result of the last step it reached. The first step that reports false ends
        // the block without the steps after it.
        bool wasSuccessful = false;

        if (block is null)
        {
            var message = $"WriteBlock() blocks is null.  ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // Fixed order per block: new entry, enable flag, function, argument table, block actions,
        // then or-stop-criteria. Example: an enabled block with two arguments, no actions and one
        // or-group holding one stop criterion costs 1 + 1 + 1 + 4 + 0 + 4 = 11 writes.
        wasSuccessful = WriteBlockNew();
        if (!wasSuccessful)
        {
            return wasSuccessful;
        }

        // One write, either EnableBlock or DisableBlock, chosen by block.Enabled.
        wasSuccessful = WriteBlockEnable(block.Enabled);
        if (!wasSuccessful)
        {
            return wasSuccessful;
        }

        wasSuccessful = WriteBlockFunction(block.Function);
        if (!wasSuccessful)
        {
            return wasSuccessful;
        }

        // Arguments whose ID is None are skipped without a write, so a table holding only None
        // costs nothing and still succeeds.
        wasSuccessful = WriteBlockArgumentValueTable(block.BlockArgumentValueTable);
        if (!wasSuccessful)
        {
            return wasSuccessful;
        }

        // WriteActions returns nothing, so only an exception stops the block at this point. A null
        // BlockActions list throws ArgumentNullException, which leaves WriteBlock unwrapped.
        WriteActions(block.BlockActions);

        // The or-criteria result becomes the block result. WriteBlocks counts a block as created
        // only when this is true.
        wasSuccessful = WriteBlockOrStopCriteria(block.OrStopCriteria);

        return wasSuccessful;
    }

    /// <summary>
    /// Writes the argument and related value to the firmware
    /// </summary>
    /// <param name="blockFunctionArgumentID">  </param>
    /// <param name="value"></param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException">will be raised in case of errors in firmware handling of block.</exception>
    public bool WriteBlockArgumentValuePair(BlockFunctionArgumentID blockFunctionArgumentID, double value)
    {
        // Stays false until the value write below returns. A failure of either write throws
        // instead of returning false.
        bool wasSuccessful = false;

        // None counts as success and writes nothing, so no write accesses are counted
        // for it.
        if (blockFunctionArgumentID == BlockFunctionArgumentID.None)
        {
            return true;
        }

        try
        {
            // The ID is written before the value, in its own try. If the ID write fails, the value
            // is never sent. Each failure is logged and thrown as BatControlConfigException with
            // the original inside.
            BatControlBlockConfig.SetBlockNewArgumentId(blockFunctionArgumentID);
            ObjectDirectoryWriteAccessCount++;
            Log($"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockNewArgumentId() successfully  blockFunctionArgumentID: '{blockFunctionArgumentID}'");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockNewArgumentId() caught '{nameof(argNullEx)}' blockFunctionArgumentID: '{blockFunctionArgumentID}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockNewArgumentId() caught '{nameof(valueItemEx)}' blockFunctionArgumentID: '{blockFunctionArgumentID}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockNewArgumentId() caught '{nameof(ex)}' blockFunctionArgumentID: '{blockFunctionArgumentID}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        // The unscaled value is converted first, so for IDs other than ReductionFactor the float
        // written is just the double rounded to single precision.
        var functionArgumentValueToCheck = Convert.ToSingle(value);
        
        // Only ReductionFactor is scaled; a setpoint of 50 is written as 0.5, and values outside
        // 0..100 are clamped to 0 or 1.
        if (BlockFunctionValueRequiresScaling(blockFunctionArgumentID))
        {
            functionArgumentValueToCheck = Convert.ToSingle(BlockFunctionValueScaleToFWNeeds(blockFunctionArgumentID, value));
        }

        try
        {
            // Success is set only after SetBlockArgumentValue returns. Past the None case, the
            // method therefore either returns true or throws.
            BatControlBlockConfig.SetBlockArgumentValue(functionArgumentValueToCheck);
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockArgumentValue() successfully floatValue: '{functionArgumentValueToCheck}'  value: '{value}' floatValue: '{functionArgumentValueToCheck}'");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockArgumentValue() caught '{nameof(argNullEx)}' value: '{value}' floatValue: '{functionArgumentValueToCheck}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockArgumentValue() caught '{nameof(valueItemEx)}' value: '{value}' floatValue: '{functionArgumentValueToCheck}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteBlockArgumentValuePair() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockArgumentValue() caught '{nameof(ex)}' value: '{value}' floatValue: '{functionArgumentValueToCheck}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Writs the block arguments into the firmware
    /// </summary>
    /// <param name="blockArgumentValueTable"></param>
    /// <exception cref="ArgumentNullException">raised if parameter is null</exception>
    /// <exception cref="BatControlConfigException">will be raised in case of errors in firmware handling of block.</exception>
    public bool WriteBlockArgumentValueTable(Dictionary<BlockFunctionArgumentID, double> blockArgumentValueTable)
    {
        // wasSuccessful starts false, so all0Table is needed to turn an empty table into success.
        // With it, zero pairs and zero writes return true.
        bool wasSuccessful = false;
        bool all0Table = true;

        if (blockArgumentValueTable is null)
        {
            var message = $"WriteBlockArgumentValueTable() blockArgumentValueTable is null. ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // Pairs are written in enumeration order, and the first one reporting false ends the
        // table. A throw from a pair propagates as BatControlConfigException, with the earlier
        // pairs already written.
        foreach (KeyValuePair<BlockFunctionArgumentID, double> argumentValuePair in blockArgumentValueTable)
        {
            all0Table = false;
            wasSuccessful = WriteBlockArgumentValuePair(argumentValuePair.Key, argumentValuePair.Value);
            if (!wasSuccessful)
            {
                return wasSuccessful;
            }
        }

        // Reached only when the loop body never ran. With at least one pair, the last pair's
        // result stands.
        if(all0Table)
        {
            wasSuccessful = true;
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Enables or disable the execution of the block in the firmware.
    /// </summary>
    /// <param name="enable"> flag to either enablelock in the firmware.</param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException">raised when error occured in the firmware ...</exception>
    public bool WriteBlockEnable(bool enable)
    {
        bool wasSuccessful = false;

        try
        {
            // enable selects one of two calls, EnableBlock or DisableBlock, and either one counts
            // as a single write. The log names both calls together but records the enable value,
            // which shows which one ran.
            if (enable)
            {
                BatControlBlockConfig.EnableBlock();
            }
            else
            {
                BatControlBlockConfig.DisableBlock();
            }
            // Counted only after the selected call returns; a throw skips the counter and goes to
            // the catch blocks below.
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteBlockEnable()            ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.EnableBlock/DisableBlock() successfully enable: '{enable}'");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteBlockEnable()            ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.EnableBlock/DisableBlock() caught '{nameof(argNullEx)}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteBlockEnable()            ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.EnableBlock/DisableBlock() caught '{nameof(valueItemEx)}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteBlockEnable()            ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.EnableBlock/DisableBlock() caught '{nameof(ex)}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Write the block function.
    /// </summary>
    /// <param name="blockFunction"></param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException">raised when error occurs in firmware ... </exception>
    public bool WriteBlockFunction(BlockFunction blockFunction)
    {
        bool wasSuccessful = false;

        try
        {
            // One write. As in the other block setters, the counter, the success flag and the log
            // follow only a returning call.
            BatControlBlockConfig.SetBlockFunction(blockFunction);
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteBlockFunction()          ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockFunction() successfully blockFunction: '{blockFunction}' successfully {string.Empty}");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteBlockFunction()          ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockFunction() blockFunction: '{blockFunction}' caught '{nameof(argNullEx)}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteBlockFunction()          ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockFunction() blockFunction: '{blockFunction}' caught '{nameof(valueItemEx)}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteBlockFunction()          ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.SetBlockFunction() blockFunction: '{blockFunction}' caught '{nameof(ex)}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Writes the the block orstop criteria.
    /// </summary>
    /// <param name="orStopCriteria"> the block or stop criteria to be written</param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException"></exception>
    public bool WriteBlockOrStopCriteria(List<IOrStopCriterion> orStopCriteria)
    {
        bool wasSuccessful = false;

        try
        {
            // Delegates to WriteStopCriteriaOrList, which WriteSequenceOrStopCriteria also uses;
            // only the log prefixes differ. A false result is logged at Error and returned, not
            // thrown.
            wasSuccessful = WriteStopCriteriaOrList(orStopCriteria);
            if (wasSuccessful)
            {
                Log($"WriteBlockOrStopCriteria()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called WriteStopCriteriaOrList() successfully. ");
            }
            else
            {
                Log($"WriteBlockOrStopCriteria()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called WriteStopCriteriaOrList() failed. WriteBlockOrStopCriteria() aborts now. ", LoggingLevels.Error);
            }
        }
        catch (BatControlConfigException batControlConfigException)
        {
            // A BatControlConfigException from below is wrapped once more. Example chain:
            // SetStopCriterionCompareValue fails, WriteStopCompareValue wraps it,
            // WriteStopCriteriaOrList wraps that, this method wraps again, and WriteSequence adds
            // a fourth layer around the original.
            var message = $"WriteBlockOrStopCriteria()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called WriteStopCriteriaOrList() caught '{nameof(batControlConfigException)}' ";
            Log(message, batControlConfigException, LoggingLevels.Error);
            throw new BatControlConfigException(message, batControlConfigException);
        }
        catch (Exception exception)
        {
            // Other exceptions are converted here too, including the ArgumentNullException that
            // WriteStopCriteriaOrList throws for a null list, because its null check lies outside
            // its own try.
            var message = $"WriteBlockOrStopCriteria()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'called WriteStopCriteriaOrList() caught '{nameof(exception)}' exception.Message: '{exception.Message}'";
            Log(message, exception, LoggingLevels.Error);
            throw new BatControlConfigException(message, exception);
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Creates a new block in firmware and sets to default values.
    /// </summary>
    /// <exception cref="BatControlConfigException"></exception>
    public bool WriteBlockNew()
    {
        bool wasSuccessful = false;

        try
        {
            // WriteBlock calls this first, so every enable, function, argument, action and
            // criterion write of a block comes after it. The counter rises only when
            // CreateNewBlockEntry returns.
            BatControlBlockConfig.CreateNewBlockEntry();
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteBlockNew()               ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.CreateNewBlockEntry() successfully {string.Empty}");
        }
        catch (ArgumentNullException argNullEx)
        {
            string message = $"WriteBlockNew()               ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.CreateNewBlockEntry() caught '{nameof(argNullEx)}'  ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteBlockNew()               ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.CreateNewBlockEntry() caught '{nameof(valueItemEx)}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteBlockNew()               ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlBlockConfig.CreateNewBlockEntry() caught '{nameof(ex)}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Writes the blocks to the lithium power module.
    /// </summary>
    /// <param name="blocks"> blocks to be written</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">if parameter block is null</exception>
    /// <exception cref="BatControlConfigException">raised when error occurs in firmware ...</exception>
    public bool WriteBlocks(List<IBlock> blocks)
    {
        bool wasSuccessful = false;
        // While this is true, the stop-criterion log lines, which print it, mark criteria written
        // inside a block. The sequence-level or-criteria, written before WriteBlocks, show false.
        WriteBlocksInProgress = true;

        if (blocks is null)
        {
            var message = $"WriteBlocks() blocks is null. ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // As in the argument table, wasSuccessful starts false, so this flag turns an empty block
        // list into success.
        bool emptyBlockList = true;
        foreach (IBlock block in blocks)
        {
            emptyBlockList = false;
            // Blocks are written in list order. A block reporting false clears the progress flag
            // and ends the list, so later blocks are not written.
            wasSuccessful = WriteBlock(block);
            if (!wasSuccessful)
            {
                WriteBlocksInProgress = false;
                return wasSuccessful;
            }
            // Rises only after a block returned true. The counter is never reset in this class, so
            // across several WriteSequence calls on one instance it keeps adding up.
            BlockCreatedCount++;
        }

        WriteBlocksInProgress = false;

        if(emptyBlockList)
        {
            wasSuccessful = true;
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Write the complete configuration for a sequence in the lithium power module firmware.
    /// </summary>
    /// <param name="sequenceDomainModelDto"> is the argument that will be used for the write in the lithium power module.</param>
    /// <exception cref="BatControlConfigException"></exception>
    public void WriteSequence(SequenceDomainModelDto sequenceDomainModelDto)
    {
            // A null DTO throws a plain ArgumentNullException before the state read and outside
            // the try below. It is therefore not wrapped, and no flag or counter changes.
            if (sequenceDomainModelDto is null)
            {
                var argumentNullException = new ArgumentNullException($"'{nameof(DomainModelFirmwareTransfer)}' '{nameof(sequenceDomainModelDto)}' is null.");
                Log(argumentNullException, LoggingLevels.Error);
                throw argumentNullException;
            }

            // The whole write runs only when the firmware reports Stopped; any other state, or a
            // failed state read, writes nothing, sets WriteSequenceError and throws a
            // BatControlConfigException.
            if (IsSequenceStateStopped(false))
            {
                try
                {
                    // SetNewSequence is the first write of a sequence and happens before
                    // WriteSequenceInProgress is raised. A failure here goes to the catch blocks
                    // below, titled with the SetNewSequence command name.
                    WriteSequenceStartWithNew();

                    WriteSequenceInProgress = true;

                    // Name, start mode and repetitions follow the new sequence directly. Only an
                    // exception thrown from them stops the sequence write at this point.
                    WriteSequenceSettings(sequenceDomainModelDto);

                    // Sequence-level actions are written only when the list is non-empty. A null
                    // list makes Count throw NullReferenceException, which the general catch below
                    // turns into BatControlConfigException.
                    if (WriteSequenceActionsAvailable(sequenceDomainModelDto.SequenceActions))
                    {
                        ObjectDirectoryActiveCommand = $"Start Write SequenceActions: Nr. of actions: {sequenceDomainModelDto.SequenceActions.Count}";
                        string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
                        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'");
                        // WriteActions overwrites ObjectDirectoryActiveCommand for each action, so
                        // the start text set above does not survive into an error message from
                        // inside this call.
                        WriteActions(sequenceDomainModelDto.SequenceActions);
                        ObjectDirectoryActiveCommand = $"Ende  Write SequenceActions: Nr. of actions: {sequenceDomainModelDto.SequenceActions.Count}";
                        objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
                        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'");
                    }

                    // Sequence-level or-criteria are written before any block, so they reach the
                    // firmware ahead of the first block's new entry. An empty list skips the call,
                    // and a null list throws NullReferenceException into the general catch.
                    if (WriteSequenceOrStopCriteriaAvailable(sequenceDomainModelDto.SequenceOrStopCriteria))
                    {
                        WriteSequenceOrStopCriteria(sequenceDomainModelDto.SequenceOrStopCriteria);
                    }

                    // Blocks come last. A null Blocks list throws ArgumentNullException, which the
                    // first catch below wraps.
                    WriteBlocks(sequenceDomainModelDto.Blocks);

                    WriteSequenceInProgress = false;
                    // Set only when every step above returned without throwing.
                    WriteSequenceSuccessful = true;
                }
                catch (ArgumentNullException argumentNullException)
                {
                    // Every catch sets WriteSequenceError and titles its message with
                    // ObjectDirectoryActiveCommand padded to 63 characters. Block and
                    // stop-criterion writers do not update that property, so for their failures
                    // the title names the last action or sequence command written before them.
                    WriteSequenceError = true;
                    string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
                    var message = $"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(ArgumentNullException)}' Message: '{argumentNullException.Message}'";
                    Log(message, argumentNullException, LoggingLevels.Error);
                    throw new BatControlConfigException(message, argumentNullException);
                }
                catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemException)
                {
                    WriteSequenceError = true;
                    string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
                    var message = $"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException)}' Message: '{valueItemException.Message}'";
                    Log(message, valueItemException, LoggingLevels.Error);
                    throw new BatControlConfigException(message, valueItemException);
                }
                catch (BatControlConfigException batControlConfigException)
                {
                    // A BatControlConfigException from below is wrapped again. Its whole ToString,
                    // not just Message, goes into the new message text.
                    WriteSequenceError = true;
                    string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
                    var message = $"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(BatControlConfigException)} Message: '{batControlConfigException}'";
                    Log(message, batControlConfigException, LoggingLevels.Error);
                    throw new BatControlConfigException(message, batControlConfigException);
                }
                catch (Exception ex)
                {
                    // Catches the remaining types, such as NullReferenceException from a null
                    // action or criterion list, and applies the same flag, title and wrapping.
                    WriteSequenceError = true;
                    string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
                    var message = $"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(Exception)}' Message: '{ex.Message}'";
                    Log(message, ex, LoggingLevels.Error);
                    throw new BatControlConfigException(message, ex);
                }
            }
            else
            {
                WriteSequenceError = true;
                var message = $"{nameof(WriteSequence)}() sequence state is not SequenceState.{nameof(SequenceState.Stopped)}, nothing written. ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
                Log(message, LoggingLevels.Error);
                // The wrong-state exception exists only as the inner exception here, so callers
                // that catch BatControlConfigException find it one level down.
                throw new BatControlConfigException(message, new BatControlSequenceRunWrongStateException(message));
            }
    }

    /// <summary>
    /// checks is the sequence action list has entries.
    /// </summary>
    /// <param name="sequenceActions"></param>
    /// <returns></returns>
    public bool WriteSequenceActionsAvailable(List<IAction> sequenceActions)
    {
        bool sequenceActionsAvailable = false;

        // Count-based test: an empty list gives false, and a null list throws
        // NullReferenceException instead of returning false.
        if (sequenceActions.Count > 0)
        {
            sequenceActionsAvailable = true;
        }

        return sequenceActionsAvailable;
    }

    /// <summary>
    /// Writes the contained sequence domain model values into the firmware.
    /// Throws in case of failure exceptions.
    /// </summary>
    /// <param name="sequenceDomainModelDto"></param>
    /// <returns></returns>
    public bool WriteSequenceName(SequenceDomainModelDto sequenceDomainModelDto)
    {
        bool wasSuccessful = false;
        string sequenceNameToWrite = string.Empty;

        // A non-empty name up to SequenceNameMaxLength is used as is. A null name passes this test
        // and then throws NullReferenceException on Length.
        if (sequenceDomainModelDto.SequenceName != string.Empty)
        {
            if (sequenceDomainModelDto.SequenceName.Length <= sequenceDomainModelDto.SequenceNameMaxLength)
            {
                sequenceNameToWrite = sequenceDomainModelDto.SequenceName;
            }
            else
            {
                // Remove keeps characters 0 to max minus 1. For example, a 40-character name with
                // a maximum of 32 keeps its first 32 characters.
                sequenceNameToWrite = sequenceDomainModelDto.SequenceName.Remove((int)sequenceDomainModelDto.SequenceNameMaxLength);
            }
        }
        else
        {
            // An empty name is replaced by a timestamp pair. The two clocks are read by separate
            // calls, so near a second boundary the two parts can disagree by one second.
            DateTime dtl = DateTime.Now;
            DateTime dtu = DateTime.UtcNow;
            string datumTimeLocal = string.Format("{0:0000}-{1:00}-{2:00}-{3:00}_{4:00}_{5:00}", dtl.Year, dtl.Month, dtl.Day, dtl.Hour, dtl.Minute, dtl.Second);
            string datumTimeUTC = string.Format("{0:0000}-{1:00}-{2:00}-{3:00}_{4:00}_{5:00}", dtu.Year, dtu.Month, dtu.Day, dtu.Hour, dtu.Minute, dtu.Second);
            // The result has the form LocalDateTime_yyyy-MM-dd-HH_mm_ss_UTC_yyyy-MM-dd-HH_mm_ss:
            // 14 + 19 + 5 + 19 = 57 characters.
            sequenceNameToWrite = "LocalDateTime_" + datumTimeLocal + "_UTC_" + datumTimeUTC;
        }

        try
        {
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteSequenceName()           ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' did not yet call BatControlSequenceConfig.SetSequenceName() successfully sequenceName: '{sequenceNameToWrite}' '");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteSequenceName()           ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceName() caught '{nameof(argNullEx)}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteSequenceName()           ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceName() caught '{nameof(valueItemEx)}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteSequenceName()           ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceName() caught '{nameof(ex)}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }


        return wasSuccessful;
    }

    /// <summary>
    /// Writes the firmware repetition variable, 0 is written for continious processing.
    /// Throws in case of failure exceptions.
    /// </summary>
    /// <param name="continuousProcessing"></param>
    /// <param name="repetitions"></param>
    /// <returns></returns>
    public bool WriteSequenceRepetitions(bool continuousProcessing, uint repetitions)
    {
        bool wasSuccessful = false;
        ushort repetitionsToWrite = 0;

        // continuousProcessing overrides repetitions: when it is true, 0 is written whatever
        // repetitions holds.
        if (continuousProcessing)
        {
            repetitionsToWrite = 0;
        }
        else
        {
            // The uint is narrowed to ushort. In the default unchecked context only the low 16
            // bits survive, so 70000 becomes 4464, and 65536 becomes 0, the same value continuous
            // processing writes.
            repetitionsToWrite = (ushort)repetitions;
        }

        try
        {
            // One write. A failure is logged and rethrown as BatControlConfigException, as in the
            // other sequence setters.
            BatControlSequenceConfig.SetSequenceRepetition(repetitionsToWrite);
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteSequenceRepetitions()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceRepetition() successfully repetitions: '{repetitions}' '");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteSequenceRepetitions()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceRepetition() caught '{nameof(argNullEx)}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteSequenceRepetitions()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceRepetition() caught '{nameof(valueItemEx)}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteSequenceRepetitions()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceRepetition() caught '{nameof(ex)}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Writes the contained sequence domain model values into the firmware.
    /// Throws in case of failure exceptions.
    /// </summary>
    /// <param name="sequenceDomainModelDto"></param>
    /// <returns></returns>
    public bool WriteSequenceSettings(SequenceDomainModelDto sequenceDomainModelDto)
    {
        bool wasSuccessful = false;

        // Order is name, start mode, repetitions. A false from an earlier step skips the later
        // ones. Exceptions from the steps pass through unchanged to WriteSequence.
        wasSuccessful = WriteSequenceName(sequenceDomainModelDto);
        if(!wasSuccessful)
        {
            return wasSuccessful;
        }

        wasSuccessful = WriteSequenceStartMode(sequenceDomainModelDto.SequenceStartMode);
        if (!wasSuccessful)
        {
            return wasSuccessful;
        }
        // The repetitions result is the result of the whole settings write.
        wasSuccessful = WriteSequenceRepetitions(sequenceDomainModelDto.ContinuousProcessing, sequenceDomainModelDto.Repetitions);

        return wasSuccessful;
    }

    /// <summary>
    /// Writes the firmware SequenceStartMode variable.
    /// Throws in case of failure exceptions.
    /// </summary>
    /// <param name="sequenceStartMode"></param>
    /// <returns></returns>
    public bool WriteSequenceStartMode(SequenceStartMode sequenceStartMode)
    {
        bool wasSuccessful = false;

        try
        {
            // One write. The counter, the success flag and the log follow only a returning call.
            BatControlSequenceConfig.SetSequenceStartMode(sequenceStartMode);
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteSequenceStartMode()      ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceStartMode() successfully sequenceStartMode: '{sequenceStartMode}' ");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteSequenceStartMode()      ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceStartMode() caught '{nameof(argNullEx)}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteSequenceStartMode()      ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceStartMode() caught '{nameof(valueItemEx)}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteSequenceStartMode()      ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlSequenceConfig.SetSequenceStartMode() caught '{nameof(ex)}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <exception cref="BatControlConfigException"></exception>
    public void WriteSequenceStartWithNew()
    {
        // Opens a new sequence; WriteSequence calls this before any other sequence write. With no
        // try/catch here, a failure leaves ObjectDirectoryActiveCommand naming SetNewSequence,
        // which becomes the title of WriteSequence's error message.
        ObjectDirectoryActiveCommand = $"{nameof(BatControlSequenceConfig)}.{nameof(BatControlSequenceConfig.SetNewSequence)}";
        BatControlSequenceConfig.SetNewSequence();
        ObjectDirectoryWriteAccessCount++;
        string objDirTitle = ObjectDirectoryActiveCommand.PadRight(objectDirectoryActiveCommandMaxLength, LogMessageConstants.Dot);
        Log($"{objDirTitle} ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called successfully {string.Empty} ");
    }

    /// <summary>
    /// Writes the sequences or stop criteria
    /// </summary>
    /// <param name="sequenceOrStopCriteria"> the or stop criteria to be written</param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException">raised in case of errors in firmware handling of the sequence or stop criteria writing</exception>
    public bool WriteSequenceOrStopCriteria(List<IOrStopCriterion> sequenceOrStopCriteria)
    {
        bool wasSuccessful = false;

        try
        {
            Log($"WriteSequenceOrStopCriteria() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' Start");

            // Same delegation as WriteBlockOrStopCriteria, with start and end log lines around it.
            // A false result is logged at Error and returned.
            wasSuccessful = WriteStopCriteriaOrList(sequenceOrStopCriteria);
            if (wasSuccessful)
            {
                Log($"WriteSequenceOrStopCriteria() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' Ende. WriteStopCriteriaOrList() successfull result: '{wasSuccessful}'");
            }
            else
            {
                Log($"WriteSequenceOrStopCriteria() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' Ende. WriteStopCriteriaOrList() failed. WriteSequenceOrStopCriteria() aborts now. ", LoggingLevels.Error);
            }
        }
        catch (BatControlConfigException batControlConfigException)
        {
            // Exceptions from WriteStopCriteriaOrList are wrapped one more time, so a
            // sequence-level criterion failure reaches the caller of WriteSequence three
            // BatControlConfigException levels above the setter's wrapping.
            var message = $"WriteSequenceOrStopCriteria() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(batControlConfigException)}' batControlConfigException.Message: '{batControlConfigException.Message}'";
            Log(message, batControlConfigException, LoggingLevels.Error);
            throw new BatControlConfigException(message, batControlConfigException);
        }
        catch (Exception exception)
        {
            var message = $"WriteSequenceOrStopCriteria() ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(exception)}' exception.Message: '{exception.Message}'";
            Log(message, exception, LoggingLevels.Error);
            throw new BatControlConfigException(message, exception);
        }

        return wasSuccessful;
    }

    /// <summary>
    /// Checks if WriteSequenceOrStopCriteria list needs to be triggered.
    /// </summary>
    /// <param name="sequenceOrStopCriteria"></param>
    /// <returns></returns>
    public bool WriteSequenceOrStopCriteriaAvailable(List<IOrStopCriterion> sequenceOrStopCriteria)
    {
        bool sequenceOrStopCriteriaAvailable = false;

        // Count-based test like WriteSequenceActionsAvailable: an empty list gives false, and a
        // null list throws NullReferenceException.
        if (sequenceOrStopCriteria.Count > 0)
        {
            sequenceOrStopCriteriaAvailable = true;
        }

        return sequenceOrStopCriteriaAvailable;
    }

    /// <param name="stopCriterion"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public bool WriteStopCompare(IStopCriterion stopCriterion)
    {
        bool wasSuccessful = false;

        if (stopCriterion is null)
        {
            var message = $"WriteStopCompare() stopCriterion is null. WriteBlocksInProgress: '{WriteBlocksInProgress}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // Each stop criterion is written as three values after its new entry: compare criterion,
        // operator and value, in that order.
        wasSuccessful = WriteStopCompareCriterion(stopCriterion.CompareCriterion);
        if (!wasSuccessful)
        {
            return wasSuccessful;
        }

        // The operator is written only after the criterion succeeded; a false from either step
        // skips the rest.
        wasSuccessful = WriteStopCompareOperator(stopCriterion.CompareOperator);
        if (!wasSuccessful)
        {
            return wasSuccessful;
        }

        wasSuccessful = WriteStopCompareValue(stopCriterion.CompareValue);

        return wasSuccessful;
    }

    /// <param name="compareCriterion"></param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException"></exception>
    public bool WriteStopCompareCriterion(CompareCriterion compareCriterion)
    {
        bool wasSuccessful = false;

        try
        {
            // One write. A failure is logged with WriteBlocksInProgress, which shows whether the
            // criterion belonged to a block or to the sequence.
            BatControlStopCriterionConfig.SetStopCriterionCompareCriterion(compareCriterion);
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteStopCompareCriterion()   ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlStopCriterionConfig.SetStopCriterionCompareCriterion() successfully compareCriterion: '{compareCriterion}' WriteBlocksInProgress: '{WriteBlocksInProgress}' ");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteStopCompareCriterion()   ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' {nameof(BatControlStopCriterionConfig)}.{nameof(BatControlStopCriterionConfig.SetStopCriterionCompareCriterion)}() caught '{nameof(argNullEx)}' WriteBlocksInProgress: '{WriteBlocksInProgress}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteStopCompareCriterion()   ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' {nameof(BatControlStopCriterionConfig)}.{nameof(BatControlStopCriterionConfig.SetStopCriterionCompareCriterion)}() caught '{nameof(valueItemEx)}' WriteBlocksInProgress: '{WriteBlocksInProgress}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteStopCompareCriterion()   ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' {nameof(BatControlStopCriterionConfig)}.{nameof(BatControlStopCriterionConfig.SetStopCriterionCompareCriterion)}() caught ' {nameof(ex)} ' WriteBlocksInProgress: ' {WriteBlocksInProgress}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }
        return wasSuccessful;
    }

    /// <param name="compareOperator"></param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException"></exception>
    public bool WriteStopCompareOperator(CompareOperator compareOperator)
    {
        bool wasSuccessful = false;

        try
        {
            // One write, with the same counting and wrapping as the compare criterion.
            BatControlStopCriterionConfig.SetStopCriterionCompareOperator(compareOperator);
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteStopCompareOperator()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlStopCriterionConfig.SetStopCriterionCompareOperator() successfully compareOperator: '{compareOperator}' WriteBlocksInProgress: '{WriteBlocksInProgress}'");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteStopCompareOperator()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlStopCriterionConfig.SetStopCriterionCompareOperator() compareOperator: '{compareOperator}' caught '{nameof(argNullEx)}' WriteBlocksInProgress: '{WriteBlocksInProgress}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteStopCompareOperator()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlStopCriterionConfig.SetStopCriterionCompareOperator() compareOperator: '{compareOperator}' caught '{nameof(valueItemEx)}' WriteBlocksInProgress: '{WriteBlocksInProgress}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteStopCompareOperator()    ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlStopCriterionConfig.SetStopCriterionCompareOperator() compareOperator: '{compareOperator}' caught ' {nameof(ex)} ' WriteBlocksInProgress: ' {WriteBlocksInProgress}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <param name="compareValue"></param>
    /// <returns></returns>
    /// <exception cref="BatControlConfigException"></exception>
    public bool WriteStopCompareValue(double compareValue)
    {
        bool wasSuccessful = false;

        // The compare value is sent as single precision. The conversion happens before the try, so
        // the logged floatValue is exactly what was passed to the setter.
        float floatValue = Convert.ToSingle(compareValue);

        try
        {
            BatControlStopCriterionConfig.SetStopCriterionCompareValue(floatValue);
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;
            Log($"WriteStopCompareValue()       ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlStopCriterionConfig.SetStopCriterionCompareValue() successfully floatValue: '{floatValue}' WriteBlocksInProgress: '{WriteBlocksInProgress}' compareValue: '{compareValue}'");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteStopCompareValue()       ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(argNullEx)}' WriteBlocksInProgress: '{WriteBlocksInProgress}' floatValue: '{floatValue}' compareValue: '{compareValue}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteStopCompareValue()       ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(valueItemEx)}' WriteBlocksInProgress: '{WriteBlocksInProgress}' floatValue: '{floatValue}' compareValue: '{compareValue}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteStopCompareValue()       ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' caught '{nameof(ex)}' WriteBlocksInProgress: '{WriteBlocksInProgress}' floatValue: '{floatValue}' compareValue: '{compareValue}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <param name="orStopCriterion"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public bool WriteStopCriteria(IOrStopCriterion orStopCriterion)
    {
        bool wasSuccessful = false;

        if (orStopCriterion is null)
        {
            var message = $"WriteStopCriteria() orStopCriterion is null. WriteBlocksInProgress: '{WriteBlocksInProgress}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // hadOneStopCriterion is true only for the first AND criterion, which is opened with
        // SetNewOrStopCriterion; each later one opens with SetNewAndStopCriterion. Example: three
        // criteria give new-or, new-and, new-and, each followed by three compare writes, 12 writes
        // in all.
        bool hadOneStopCriterion = true;
        bool emptyCriterionList = true;
        // Unlike WriteStopCriterionOr, this writes only the AND criteria; the or-criterion's
        // Actions are not written here.
        foreach (IStopCriterion andStopCriterion in orStopCriterion.AndStopCriteria)
        {
            emptyCriterionList = false;
            if (hadOneStopCriterion == true)
            {
                wasSuccessful = WriteStopCriterion(andStopCriterion, hadOneStopCriterion);
                hadOneStopCriterion = false;
            }
            else
            {
                wasSuccessful = WriteStopCriterion(andStopCriterion, false);
            }

            if (!wasSuccessful)
            {
                return wasSuccessful;
            }
        }

        // An empty AND list writes nothing and returns true.
        if(emptyCriterionList)
        {
            wasSuccessful = true;
        }

        return wasSuccessful;
    }

    /// <param name="orStopCriteria"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public bool WriteStopCriteriaOrList(List<IOrStopCriterion> orStopCriteria)
    {
        bool wasSuccessful = false;
        // Counts only the or-groups that were fully written; it feeds the log lines.
        ushort orStopCriteriaDoneCnt = 0;

        // This null check lies outside the per-item try, so the ArgumentNullException leaves
        // unwrapped and is converted by the calling Write*OrStopCriteria method.
        if (orStopCriteria is null)
        {
            var message = $"WriteStopCriteriaOrList() orStopCriteria is null. WriteBlocksInProgress: '{WriteBlocksInProgress}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        bool emptyStopCriteriaOrList = true;
        // Or-groups are written in list order. The first one reporting false is logged at Error
        // and returned, and the rest are not written.
        foreach (IOrStopCriterion orStopCriterion in orStopCriteria)
        {
            emptyStopCriteriaOrList = false;
            // Every exception from an or-group is wrapped in a new BatControlConfigException,
            // including the ArgumentNullException for a null element and a
            // BatControlConfigException already wrapped below.
            try
            {
                wasSuccessful = WriteStopCriterionOr(orStopCriterion);
                if (!wasSuccessful)
                {
                    Log($"WriteStopCriteriaOrList()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called WriteStopCriterionOr() failed. WriteStopCriteriaOrList() aborts now. orStopCriteriaDoneCnt: '{orStopCriteriaDoneCnt}'", LoggingLevels.Error);
                    return wasSuccessful;
                }
                orStopCriteriaDoneCnt++;
                Log($"WriteStopCriteriaOrList()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called WriteOrStopCriterion() successfully. orStopCriteriaDoneCnt: '{orStopCriteriaDoneCnt}'");
            }
            catch (BatControlConfigException batControlConfigException)
            {
                var message = $"WriteStopCriteriaOrList()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called WriteStopCriterionOr() caught '{nameof(batControlConfigException)}'";
                Log(message, batControlConfigException, LoggingLevels.Error);
                throw new BatControlConfigException(message, batControlConfigException);
            }
            catch (Exception exception)
            {
                var message = $"WriteStopCriteriaOrList()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}  called WriteStopCriterionOr() caught '{nameof(exception)}' exception.Message: '{exception.Message}'";
                Log(message, exception, LoggingLevels.Error);
                throw new BatControlConfigException(message, exception);
            }
        }

        // An empty list writes nothing and returns true.
        if(emptyStopCriteriaOrList)
        {
            wasSuccessful = true;
        }

        return wasSuccessful;
    }

    /// <param name="stopCriterion"></param>
    /// <param name="firstAnd"></param>
    /// <returns></returns>
    public bool WriteStopCriterion(IStopCriterion stopCriterion, bool firstAnd = false)
    {
        bool wasSuccessful = false;

        if (stopCriterion is null)
        {
            var message = $"WriteStopCriterion() stopCriterion is null. WriteBlocksInProgress: '{WriteBlocksInProgress}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // firstAnd picks the opening call: true opens a new OR entry, false a new AND entry. The
        // callers pass true only for the first criterion of each or-group.
        if (firstAnd)
        {
            wasSuccessful = WriteStopCriterionNewOr();
        }
        else
        {
            wasSuccessful = WriteStopCriterionNewAnd();
        }

        if (!wasSuccessful)
        {
            return wasSuccessful;
        }

        // The three compare writes follow the opening write; each criterion thus costs 4 writes.
        wasSuccessful = WriteStopCompare(stopCriterion);

        return wasSuccessful;
    }

    /// <returns></returns>
    /// <exception cref="BatControlConfigException"></exception>
    public bool WriteStopCriterionNewAnd()
    {
        bool wasSuccessful = false;

        try
        {
            // Opens the next AND entry within the current or-group. The counter and the log run
            // only on return, and failures are wrapped in BatControlConfigException.
            BatControlStopCriterionConfig.SetNewAndStopCriterion();
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;

            Log($"WriteStopCriterionNewAnd() called BatControlActionConfig.SetNewAndStopCriterion() successfully ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteStopCriterionNewAnd() caught '{nameof(argNullEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteStopCriterionNewAnd() caught '{nameof(valueItemEx)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteStopCriterionNewAnd() caught '{nameof(ex)}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <returns></returns>
    /// <exception cref="BatControlConfigException"></exception>
    public bool WriteStopCriterionNewOr()
    {
        bool wasSuccessful = false;

        try
        {
            // Opens a new or-group entry. It is called once per or-group, for its first AND
            // criterion.
            BatControlStopCriterionConfig.SetNewOrStopCriterion();
            ObjectDirectoryWriteAccessCount++;
            wasSuccessful = true;

            Log($"WriteStopCriterionNewOr()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlActionConfig.SetNewOrStopCriterion() successfully {string.Empty}");
        }
        catch (ArgumentNullException argNullEx)
        {
            var message = $"WriteStopCriterionNewOr()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlActionConfig.SetNewOrStopCriterion() caught '{nameof(argNullEx)}' ArgumentNullException argNullEx.Message: '{argNullEx.Message}'";
            Log(message, argNullEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, argNullEx);
        }
        catch (global::Ixmeto.Common.DeviceControl.ValueItems.ValueItemException valueItemEx)
        {
            var message = $"WriteStopCriterionNewOr()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlActionConfig.SetNewOrStopCriterion() caught '{nameof(valueItemEx)}' ValueItemException valueItemEx.Message: '{valueItemEx.Message}'";
            Log(message, valueItemEx, LoggingLevels.Error);
            throw new BatControlConfigException(message, valueItemEx);
        }
        catch (Exception ex)
        {
            var message = $"WriteStopCriterionNewOr()     ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}' called BatControlActionConfig.SetNewOrStopCriterion() caught '{nameof(ex)}' Exception ex.Message: '{ex.Message}'";
            Log(message, ex, LoggingLevels.Error);
            throw new BatControlConfigException(message, ex);
        }

        return wasSuccessful;
    }

    /// <param name="orStopCriterion"></param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public bool WriteStopCriterionOr(IOrStopCriterion orStopCriterion)
    {
        bool wasSuccessful = false;
        ushort andStopCriteriaDoneCnt = 0;

        if (orStopCriterion is null)
        {
            var message = $"WriteStopCriterionOr() orStopCriterion is null. WriteBlocksInProgress: '{WriteBlocksInProgress}' ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount}'";
            Log(message, LoggingLevels.Error);
            throw new ArgumentNullException(message);
        }

        // Writes one or-group. The first AND criterion opens the group, the group's actions follow
        // right after it, and the remaining AND criteria come last. Example: criteria c1 and c2
        // with one action of one argument give 4 + 5 + 4 = 13 writes.
        bool hadOneStopCriterion = true;
        bool emptyCriterionList = true;

        foreach (IStopCriterion andStopCriterion in orStopCriterion.AndStopCriteria)
        {
            emptyCriterionList = false;
            if (hadOneStopCriterion == true)
            {
                wasSuccessful = WriteStopCriterion(andStopCriterion, hadOneStopCriterion);
                hadOneStopCriterion = false;
                // Actions are written only when the first criterion succeeded. A failure in them
                // throws out of here unwrapped; WriteStopCriteriaOrList then wraps it.
                if (wasSuccessful)
                {
                    WriteActions(orStopCriterion.Actions);
                }
            }
            else
            {
                wasSuccessful = WriteStopCriterion(andStopCriterion, false);
            }

            // A false from any criterion ends the group without counting it or writing the later
            // criteria.
            if (!wasSuccessful)
            {
                return wasSuccessful;
            }
            andStopCriteriaDoneCnt++;
            Log($"WriteStopCriterionOr()        ObjectDirectoryWriteAccessCount: '{ObjectDirectoryWriteAccessCount}' BlockCreatedCount: '{BlockCreatedCount} StopCriterion added 'andStopCriteriaDoneCnt: '{andStopCriteriaDoneCnt}'");
        }

        // An or-group with no AND criteria writes nothing, not even its actions, and still counts
        // as success.
        if(emptyCriterionList)
        {
            wasSuccessful = true;
        }

        return wasSuccessful;
    }


    /// <summary>
    /// Reads the settings of the sequence in the firmware (name, start mode, repetitions, operation state) and logs them.
    /// </summary>
    public void ReadFromFirmware()
    {
        // Four reads in a fixed order with no try/catch. Any getter exception propagates
        // unwrapped, and the reads already made are not counted.
        var name = BatControlSequenceConfig.GetSequenceName();
        var startMode = BatControlSequenceConfig.GetSequenceStartMode();
        var repetitions = BatControlSequenceConfig.GetSequenceRepetition();
        var operationState = BatControlSequenceConfig.GetSequenceOperationState();
        // Added in one step after all four getters returned.
        ObjectDirectoryReadAccessCount += 4;
        Log($"Read sequence from firmware: name '{name}', start mode '{startMode}', repetitions '{repetitions}', operation state '{operationState}'");
    }

    /// <summary>
    /// Logs (string only) if flag is active
    /// </summary>
    /// <param name="logMessage"></param>
    /// <param name="loggingLevel"></param>
    private void Log(string logMessage, LoggingLevels loggingLevel = LoggingLevels.Info)
    {
        // The string overload defaults to Info. Each level from Debug to Fatal maps to the logger
        // method of the same name.
        if (_doLog)
        {
            switch (loggingLevel)
            {
                case LoggingLevels.Trace:
                    break;
                case LoggingLevels.Debug:
                    _logger.LogDebug(logMessage);
                    break;
                case LoggingLevels.Info:
                    _logger.LogInfo(logMessage);
                    break;
                case LoggingLevels.Warning:
                    _logger.LogWarning(logMessage);
                    break;
                case LoggingLevels.Error:
                    _logger.LogError(logMessage);
                    break;
                case LoggingLevels.Fatal:
                    _logger.LogFatal(logMessage);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Logs string and exception if flag is active
    /// </summary>
    /// <param name="logMessage"></param>
    /// <param name="exception"></param>
    /// <param name="loggingLevel"></param>
    private void Log(string logMessage, Exception exception, LoggingLevels loggingLevel = LoggingLevels.Error)
    {
        // The overload with an exception defaults to Error, the level every catch block in this
        // class passes.
        if (_doLog)
        {
            switch (loggingLevel)
            {
                case LoggingLevels.Trace:
                    break;
                case LoggingLevels.Debug:
                    _logger.LogDebug(logMessage, exception);
                    break;
                case LoggingLevels.Info:
                    _logger.LogInfo(logMessage, exception);
                    break;
                case LoggingLevels.Warning:
                    _logger.LogWarning(logMessage, exception);
                    break;
                case LoggingLevels.Error:
                    _logger.LogError(logMessage, exception);
                    break;
                case LoggingLevels.Fatal:
                    _logger.LogFatal(logMessage, exception);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Logs exception
    /// </summary>
    /// <param name="exception"></param>
    /// <param name="loggingLevel"></param>
    private void Log(Exception exception, LoggingLevels loggingLevel = LoggingLevels.Error)
    {
        // Used by the constructor and by WriteSequence's null check, which log only an exception;
        // the fixed text "Log exception only" is passed as the message.
        if (_doLog)
        {
            switch (loggingLevel)
            {
                case LoggingLevels.Trace:
                    break;
                case LoggingLevels.Debug:
                    _logger.LogDebug("Log exception only", exception);
                    break;
                case LoggingLevels.Info:
                    _logger.LogInfo("Log exception only", exception);
                    break;
                case LoggingLevels.Warning:
                    _logger.LogWarning("Log exception only", exception);
                    break;
                case LoggingLevels.Error:
                    _logger.LogError("Log exception only", exception);
                    break;
                case LoggingLevels.Fatal:
                    _logger.LogFatal("Log exception only", exception);
                    break;
                default:
                    break;
            }
        }
    }
}
