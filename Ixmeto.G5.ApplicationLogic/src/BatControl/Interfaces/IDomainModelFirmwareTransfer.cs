/*
 * Moves a sequence domain model to device firmware through the exposed BatControl config objects,
 * and ReadFromFirmware covers the reverse direction. Writes are split into fine-grained steps for
 * the sequence, its blocks, its actions and its stop criteria. Counters and status flags report
 * progress and outcome.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IDomainModelFirmwareTransfer
{
    IBatControlActionConfig BatControlActionConfig { get; }
    IBatControlBlockConfig BatControlBlockConfig { get; }
    IBatControlSequenceConfig BatControlSequenceConfig { get; }
    IBatControlStopCriterionConfig BatControlStopCriterionConfig { get; }
    IBatControlSequenceRun BatControlSequenceRun { get; }
    /// <summary>
    /// These counters are ushort, so each ranges from 0 to 65535.
    /// </summary>
    ushort BlockCreatedCount { get; }
    ushort BlockReadCount { get; }
    string ObjectDirectoryActiveCommand { get; }
    ushort ObjectDirectoryReadAccessCount { get; }
    ushort ObjectDirectoryWriteAccessCount { get; }
    /// <summary>
    /// WriteSequence returns void, so its progress and outcome show only through these four flags.
    /// </summary>
    bool WriteBlocksInProgress { get; }
    bool WriteSequenceError { get; }
    bool WriteSequenceInProgress { get; }
    bool WriteSequenceSuccessful { get; }

    /// <summary>
    /// These work as a pair: the first says whether an argument ID needs scaling, and the second
    /// converts a value for that ID to the firmware's form.
    /// </summary>
    bool BlockFunctionValueRequiresScaling(BlockFunctionArgumentID blockFunctionArgumentID);
    double BlockFunctionValueScaleToFWNeeds(BlockFunctionArgumentID blockFunctionArgumentID, double value);
    List<IAction> CondenseActions(List<IAction> actions);
    /// <summary>
    /// The bool parameter chooses between throwing an exception and returning quietly when the
    /// check does not hold.
    /// </summary>
    SequenceState GetSequenceState(bool throwExceptionWhenNoAccess);
    bool IsSequenceStateStopped(bool throwExceptionWhenNotStopped);
    bool IsSequenceStateUnknown(bool throwExceptionWhenNotUnknown);
    /// <summary>
    /// Actions can be written whole, singly or as a list, or in parts: a new action, then its type,
    /// function and arguments.
    /// </summary>
    void WriteAction(IAction action);
    void WriteActionArgument(ActionFunctionArgumentID actionArgumentID, double value);
    void WriteActionArguments(Dictionary<ActionFunctionArgumentID, double> argumentDictionary);
    void WriteActionFunction(ActionFunction actionFunction);
    void WriteActionNew();
    void WriteActions(List<IAction> actions);
    void WriteActionType(ActionType actionType);
    bool WriteBlock(IBlock block);
    /// <summary>
    /// Block parts can be written one at a time: an argument pair or table, the enable flag, the
    /// function and the OR criteria.
    /// </summary>
    bool WriteBlockArgumentValuePair(BlockFunctionArgumentID blockFunctionArgumentID, double value);
    bool WriteBlockArgumentValueTable(Dictionary<BlockFunctionArgumentID, double> blockArgumentValueTable);
    bool WriteBlockEnable(bool enable);
    bool WriteBlockFunction(BlockFunction blockFunction);
    bool WriteBlockOrStopCriteria(List<IOrStopCriterion> orStopCriteria);
    bool WriteBlockNew();
    bool WriteBlocks(List<IBlock> blocks);
    void WriteSequence(SequenceDomainModelDto sequenceDomainModelDto);
    bool WriteSequenceActionsAvailable(List<IAction> sequenceActions);
    bool WriteSequenceName(SequenceDomainModelDto sequenceDomainModelDto);
    /// <summary>
    /// Repetitions is an unsigned count, and it is paired with a flag for continuous processing.
    /// </summary>
    bool WriteSequenceRepetitions(bool continuousProcessing, uint repetitions);
    bool WriteSequenceSettings(SequenceDomainModelDto sequenceDomainModelDto);
    bool WriteSequenceStartMode(SequenceStartMode sequenceStartMode);
    void WriteSequenceStartWithNew();
    bool WriteSequenceOrStopCriteria(List<IOrStopCriterion> sequenceOrStopCriteria);
    bool WriteSequenceOrStopCriteriaAvailable(List<IOrStopCriterion> sequenceOrStopCriteria);
    /// <summary>
    /// A stop criterion can be written whole or by its criterion, operator and value separately.
    /// </summary>
    bool WriteStopCompare(IStopCriterion stopCriterion);
    bool WriteStopCompareCriterion(CompareCriterion compareCriterion);
    bool WriteStopCompareOperator(CompareOperator compareOperator);
    bool WriteStopCompareValue(double compareValue);
    bool WriteStopCriteria(IOrStopCriterion orStopCriterion);
    bool WriteStopCriteriaOrList(List<IOrStopCriterion> orStopCriteria);
    bool WriteStopCriterion(IStopCriterion stopCriterion, bool firstRun);
    /// <summary>
    /// AND and OR criteria each have their own new-element call.
    /// </summary>
    bool WriteStopCriterionNewAnd();
    bool WriteStopCriterionNewOr();
    bool WriteStopCriterionOr(IOrStopCriterion orStopCriterion);
    void ReadFromFirmware();
}
