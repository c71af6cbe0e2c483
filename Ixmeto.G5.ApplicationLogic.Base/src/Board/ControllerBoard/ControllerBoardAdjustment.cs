/*
 * Exposes a controller board's adjustment data objects as ValueItems, grouped by measurement
 * channel. The constructor fills the inherited two-level table AdjustmentObjectItems through
 * InitObjectItems. That table is keyed first by functions group and then by function object.
 * InitObjectItems calls InitObjectItemGroup once for each of seven groups and adds each result
 * under its group key. InitObjectItemGroup starts from the items the base class sets up for a
 * group and adds OutputValue, FilteredOutputValue and FilterBandwidth from the
 * DeviceObjectItemRepository singleton; on either of the two caught exception types the whole
 * group is left empty. Each public getter checks both table levels, throws ValueItemException with
 * EAcsObjectNotExist when an entry is missing, and otherwise passes the stored item to the
 * inherited GetValueItem.
 */
using System;
using System.Collections.Generic;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using System.Runtime.CompilerServices;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.Common.ObjectDirectory;

[assembly: InternalsVisibleTo("UnitTest")]
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    /// <summary>
    /// The table the getters read, DeviceType, and GetValueItem are all inherited. The getters only
    /// find items after InitObjectItems has run, which the constructor does before any caller can
    /// reach them.
    /// </summary>
    public sealed class ControllerBoardAdjustment : ControllerBoardAdjustmentBase, IControllerBoardAdjustmentMonitoring
    {
        /// <summary>
        /// Only the board's G5DeviceType, DeviceId and BoardId are passed on; this class keeps no
        /// reference to the board itself. A null board fails with NullReferenceException while the
        /// base constructor's arguments are evaluated.
        /// </summary>
        public ControllerBoardAdjustment(ValueItemFactoryBase valueItemFactory,
                                         IValueItemHelper valueItemHelper,
                                         ITopConIo topConIo,
                                         IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
        {
            // Runs after the base constructor has completed, so every new instance has all seven
            // group keys in place before the first getter call. The bool result is discarded here.
            InitObjectItems();
        }

        #region AdjusmentFunctionsGroupDcLoadVoltageObjectItems
        /// <summary>
        /// Reads the AdjustmentOffset item of the DC load voltage group. This class never adds that
        /// key itself, so it exists only if base.InitObjectItemGroup supplied it and the group was
        /// not cleared afterwards.
        /// </summary>
        public ValueItem GetDcLoadVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            // The || short-circuits, so the group's inner table is indexed only when the group key
            // exists. Example: if building this group failed, the key is present but its table is
            // empty, so the second test is true and the method throws.
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                // A missing group or item is reported as ValueItemException with
                // EAcsObjectNotExist. The dictionary's own KeyNotFoundException never reaches the
                // caller.
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            // GetValueItem is inherited; updateFrequency and callerId pass through unchanged, and
            // callerId is CallerId.PUBLIC cast to a byte when the caller omits it.
            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }
        /// <summary>
        /// Same two-level check as the offset getter, on the Gain key of the same group. Like
        /// AdjustmentOffset, Gain can only come from the base group setup.
        /// </summary>
        public ValueItem GetDcLoadVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors].ContainsKey(EFunctionObject.Gain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors][EFunctionObject.Gain], updateFrequency, callerId);
        }
        /// <summary>
        /// RawValue is the third key that only the base group setup can supply; the override adds
        /// nothing under it.
        /// </summary>
        public ValueItem GetDcLoadVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors][EFunctionObject.RawValue], updateFrequency, callerId);
        }
        /// <summary>
        /// OutputValue is the first of the three items InitObjectItemGroup fetches itself, right
        /// after the base items. If the base result already held OutputValue, that Add throws
        /// ArgumentException, the group is emptied, and this getter throws.
        /// </summary>
        public ValueItem GetDcLoadVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors][EFunctionObject.OutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// FilteredOutputValue is added second. If fetching it fails with a caught type,
        /// OutputValue was already in the table but the clear removes it as well, so the
        /// OutputValue getter fails for this group too.
        /// </summary>
        public ValueItem GetDcLoadVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// FilterBandwidth is added last, so its presence shows that every step of this group's
        /// setup succeeded, base items included.
        /// </summary>
        public ValueItem GetDcLoadVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors].ContainsKey(EFunctionObject.FilterBandwidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_VoltageFactors][EFunctionObject.FilterBandwidth], updateFrequency, callerId);
        }
        #endregion
        #region AdjusmentFunctionsGroupDcLoadCurrentObjectItems
        /// <summary>
        /// Reads the DC load current group, the second one InitObjectItems builds. The six current
        /// getters mirror the voltage getters key for key, and only the group id differs.
        /// </summary>
        public ValueItem GetDcLoadCurrentOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            // A failure while building the voltage group does not affect this check. Each group is
            // built by its own InitObjectItemGroup call with its own catch, so groups succeed or
            // fail independently.
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }
        /// <summary>
        /// Gain of the current group. It comes from the base setup, yet it is still dropped if any
        /// of the three later additions for this group fails with a caught type.
        /// </summary>
        public ValueItem GetDcLoadCurrentGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors].ContainsKey(EFunctionObject.Gain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors][EFunctionObject.Gain], updateFrequency, callerId);
        }
        /// <summary>
        /// RawValue of the current group, base-supplied like the offset and gain.
        /// </summary>
        public ValueItem GetDcLoadCurrentRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors][EFunctionObject.RawValue], updateFrequency, callerId);
        }
        /// <summary>
        /// OutputValue of the current group, fetched from the repository with the current group id
        /// and the inherited DeviceType.
        /// </summary>
        public ValueItem GetDcLoadCurrentOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors][EFunctionObject.OutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// Example: if the repository throws ValueItemException for the current group's
        /// FilterBandwidth, FilteredOutputValue had already been added. The clear still removes it,
        /// so this getter throws EAcsObjectNotExist.
        /// </summary>
        public ValueItem GetDcLoadCurrentFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// Bandwidth item of the current group; present only when the current group was built
        /// without a caught exception.
        /// </summary>
        public ValueItem GetDcLoadCurrentFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors].ContainsKey(EFunctionObject.FilterBandwidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentFactors][EFunctionObject.FilterBandwidth], updateFrequency, callerId);
        }
        #endregion
        #region AdjusmentFunctionsGroupDcLoadHighGainCurrentObjectItems
        /// <summary>
        /// Reads AG_DCLoad_CurrentHighGainFactors, the third group built. It is kept apart from the
        /// plain current group, so a missing high-gain item says nothing about the current getters.
        /// </summary>
        public ValueItem GetDcLoadHighGainCurrentOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }
        /// <summary>
        /// Gain of the high-gain current group, resolved through the base setup like the other gain
        /// items.
        /// </summary>
        public ValueItem GetDcLoadHighGainCurrentGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors].ContainsKey(EFunctionObject.Gain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors][EFunctionObject.Gain], updateFrequency, callerId);
        }
        /// <summary>
        /// RawValue of the high-gain current group.
        /// </summary>
        public ValueItem GetDcLoadHighGainCurrentRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors][EFunctionObject.RawValue], updateFrequency, callerId);
        }
        /// <summary>
        /// OutputValue of the high-gain current group, one of the three items the override fetches
        /// for every group.
        /// </summary>
        public ValueItem GetDcLoadHighGainCurrentOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors][EFunctionObject.OutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// FilteredOutputValue of the high-gain current group; it is either present together with
        /// OutputValue and FilterBandwidth or absent with them.
        /// </summary>
        public ValueItem GetDcLoadHighGainCurrentFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// Bandwidth item of the high-gain current group, the last key added when that group is
        /// built.
        /// </summary>
        public ValueItem GetDcLoadHighGainCurrentFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors].ContainsKey(EFunctionObject.FilterBandwidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors][EFunctionObject.FilterBandwidth], updateFrequency, callerId);
        }
        #endregion
        #region AdjusmentFunctionsGroupSenseVoltageObjectItems
        /// <summary>
        /// Reads AG_Sense_VoltageFactors, the fourth group InitObjectItems builds; the same six
        /// keys are looked up as for the DC load groups.
        /// </summary>
        public ValueItem GetSenseVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_Sense_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }
        /// <summary>
        /// Gain of the sense voltage group, base-supplied.
        /// </summary>
        public ValueItem GetSenseVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_Sense_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors].ContainsKey(EFunctionObject.Gain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors][EFunctionObject.Gain], updateFrequency, callerId);
        }
        /// <summary>
        /// RawValue of the sense voltage group.
        /// </summary>
        public ValueItem GetSenseVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_Sense_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors][EFunctionObject.RawValue], updateFrequency, callerId);
        }
        /// <summary>
        /// OutputValue of the sense voltage group.
        /// </summary>
        public ValueItem GetSenseVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_Sense_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors][EFunctionObject.OutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// FilteredOutputValue of the sense voltage group.
        /// </summary>
        public ValueItem GetSenseVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_Sense_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// Reads the FilterBandwidth key of the sense voltage group, the same key the other groups'
        /// bandwidth getters use.
        /// </summary>
        public ValueItem GetSensesVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_Sense_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors].ContainsKey(EFunctionObject.FilterBandwidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_Sense_VoltageFactors][EFunctionObject.FilterBandwidth], updateFrequency, callerId);
        }
        #endregion
        #region AdjusmentFunctionsGroupHighCapVoltageObjectItems
        /// <summary>
        /// These getters read AG_AccuCap_VoltageFactors, the group InitObjectItems adds last. Each
        /// getter repeats the group id in its check and its lookup, so renaming the group in
        /// InitObjectItems means changing both places in every getter.
        /// </summary>
        public ValueItem GetHighCapVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_AccuCap_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }
        /// <summary>
        /// Gain of the AccuCap voltage group.
        /// </summary>
        public ValueItem GetHighCapVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_AccuCap_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors].ContainsKey(EFunctionObject.Gain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors][EFunctionObject.Gain], updateFrequency, callerId);
        }
        /// <summary>
        /// RawValue of the AccuCap voltage group.
        /// </summary>
        public ValueItem GetHighCapVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_AccuCap_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors][EFunctionObject.RawValue], updateFrequency, callerId);
        }
        /// <summary>
        /// OutputValue of the AccuCap voltage group.
        /// </summary>
        public ValueItem GetHighCapVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_AccuCap_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors][EFunctionObject.OutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// FilteredOutputValue of the AccuCap voltage group.
        /// </summary>
        public ValueItem GetHighCapVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_AccuCap_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// Bandwidth item of the AccuCap voltage group, added last during that group's setup.
        /// </summary>
        public ValueItem GetHighCapVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_AccuCap_VoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors].ContainsKey(EFunctionObject.FilterBandwidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_AccuCap_VoltageFactors][EFunctionObject.FilterBandwidth], updateFrequency, callerId);
        }
        #endregion
        #region AdjusmentFunctionsGroupDcLoadPlusVoltageObjectItems
        /// <summary>
        /// Reads AG_DCLoad_PlusVoltageFactors, the fifth group built.
        /// </summary>
        public ValueItem GetDcLoadPlusVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_PlusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }
        /// <summary>
        /// Gain of the plus voltage group.
        /// </summary>
        public ValueItem GetDcLoadPlusVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_PlusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors].ContainsKey(EFunctionObject.Gain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors][EFunctionObject.Gain], updateFrequency, callerId);
        }
        /// <summary>
        /// RawValue of the plus voltage group.
        /// </summary>
        public ValueItem GetDcLoadPlusVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_PlusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors][EFunctionObject.RawValue], updateFrequency, callerId);
        }
        /// <summary>
        /// OutputValue of the plus voltage group.
        /// </summary>
        public ValueItem GetDcLoadPlusVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_PlusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors][EFunctionObject.OutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// FilteredOutputValue of the plus voltage group.
        /// </summary>
        public ValueItem GetDcLoadPlusVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_PlusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// Bandwidth item of the plus voltage group.
        /// </summary>
        public ValueItem GetDcLoadPlusVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_PlusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors].ContainsKey(EFunctionObject.FilterBandwidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_PlusVoltageFactors][EFunctionObject.FilterBandwidth], updateFrequency, callerId);
        }
        #endregion
        #region AdjusmentFunctionsGroupDcLoadMinusVoltageObjectItems
        /// <summary>
        /// Reads AG_DCLoad_MinusVoltageFactors, the sixth group built; it is separate from the plus
        /// voltage group, so either can be empty while the other is filled.
        /// </summary>
        public ValueItem GetDcLoadMinusVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_MinusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors].ContainsKey(EFunctionObject.AdjustmentOffset))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors][EFunctionObject.AdjustmentOffset], updateFrequency, callerId);
        }
        /// <summary>
        /// Gain of the minus voltage group.
        /// </summary>
        public ValueItem GetDcLoadMinusVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_MinusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors].ContainsKey(EFunctionObject.Gain))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors][EFunctionObject.Gain], updateFrequency, callerId);
        }
        /// <summary>
        /// RawValue of the minus voltage group.
        /// </summary>
        public ValueItem GetDcLoadMinusVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_MinusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors].ContainsKey(EFunctionObject.RawValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors][EFunctionObject.RawValue], updateFrequency, callerId);
        }
        /// <summary>
        /// OutputValue of the minus voltage group.
        /// </summary>
        public ValueItem GetDcLoadMinusVoltageOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_MinusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors].ContainsKey(EFunctionObject.OutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors][EFunctionObject.OutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// FilteredOutputValue of the minus voltage group.
        /// </summary>
        public ValueItem GetDcLoadMinusVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_MinusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors].ContainsKey(EFunctionObject.FilteredOutputValue))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors][EFunctionObject.FilteredOutputValue], updateFrequency, callerId);
        }
        /// <summary>
        /// Bandwidth item of the minus voltage group.
        /// </summary>
        public ValueItem GetDcLoadMinusVoltageFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = (byte)CallerId.PUBLIC)
        {
            if (!AdjustmentObjectItems.ContainsKey(EFunctionsGroups.AG_DCLoad_MinusVoltageFactors) ||
                !AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors].ContainsKey(EFunctionObject.FilterBandwidth))
            {
                throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
            }

            return GetValueItem(AdjustmentObjectItems[EFunctionsGroups.AG_DCLoad_MinusVoltageFactors][EFunctionObject.FilterBandwidth], updateFrequency, callerId);
        }
        #endregion
        /// <summary>
        /// Resets, then builds and adds seven groups in a fixed sequence. Every group key is added
        /// even when InitObjectItemGroup returns an empty table, so afterwards the getters' first
        /// check passes for all seven groups and only the item check can fail. An exception other
        /// than the two caught in InitObjectItemGroup escapes from here, and from the constructor.
        /// </summary>
        public override bool InitObjectItems()
        {
            // Runs before any group is added. Nothing below removes an existing group key before
            // its Add, so the Add calls depend on the state this reset leaves.
            ResetObjectItems();

            // Init the objectItems for the Adjustment functions groups.
            EFunctionsGroups groupId = EFunctionsGroups.AG_DCLoad_VoltageFactors;
            // The call dispatches to this class's override. groupId and groupItems are reused for
            // each group, and each result is added before the variables are overwritten by the
            // next group.
            Dictionary<EFunctionObject, IDeviceObjectItem> groupItems = InitObjectItemGroup(groupId);
            AdjustmentObjectItems.Add(groupId, groupItems);

            groupId = EFunctionsGroups.AG_DCLoad_CurrentFactors;
            groupItems = InitObjectItemGroup(groupId);
            AdjustmentObjectItems.Add(groupId, groupItems);

            // The high-gain current group is built independently of the plain current group added
            // just before.
            groupId = EFunctionsGroups.AG_DCLoad_CurrentHighGainFactors;
            groupItems = InitObjectItemGroup(groupId);
            AdjustmentObjectItems.Add(groupId, groupItems);

            groupId = EFunctionsGroups.AG_Sense_VoltageFactors;
            groupItems = InitObjectItemGroup(groupId);
            AdjustmentObjectItems.Add(groupId, groupItems);

            groupId = EFunctionsGroups.AG_DCLoad_PlusVoltageFactors;
            groupItems = InitObjectItemGroup(groupId);
            AdjustmentObjectItems.Add(groupId, groupItems);

            groupId = EFunctionsGroups.AG_DCLoad_MinusVoltageFactors;
            groupItems = InitObjectItemGroup(groupId);
            AdjustmentObjectItems.Add(groupId, groupItems);

            // Built last; the HighCap getters read this group.
            groupId = EFunctionsGroups.AG_AccuCap_VoltageFactors;
            groupItems = InitObjectItemGroup(groupId);
            AdjustmentObjectItems.Add(groupId, groupItems);

            // Fixed result: nothing above checks whether a group came back empty, so true does not
            // mean any items were found.
            return true;
        }

        /// <summary>
        /// Returns the base items plus OutputValue, FilteredOutputValue and FilterBandwidth, or an
        /// empty table if the base call, a repository call or an Add throws ArgumentException or
        /// ValueItemException. So for any group, the three added items are either all present or
        /// all absent. Other exception types are not caught and leave this method without a result.
        /// </summary>
        protected override Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            // Fetched once per group. The repository is asked with the inherited DeviceType, the
            // group id and the object id for each item.
            var deviceObjectsRepository = DeviceObjectItemRepository.Instance;
            // This table is returned only when base.InitObjectItemGroup throws a caught type;
            // otherwise the base result replaces it before anything is added.
            Dictionary<EFunctionObject, IDeviceObjectItem> groupItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();
            // Serves only as a flag for the clear below. It is not rethrown, so callers see an
            // empty group rather than the cause.
            Exception ex = null;

            try
            {
                // Init the default items first

                groupItems = base.InitObjectItemGroup(functionsGroup);

                // init specific items
                // OutputValue
                EFunctionObject functionObject = EFunctionObject.OutputValue;

                // If this call throws a caught type, the base items already in groupItems are
                // dropped by the clear below.
                IDeviceObjectItem item = deviceObjectsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                // Dictionary.Add throws ArgumentException when the base result already holds the
                // key. That lands in the ArgumentException catch and empties the whole group
                // instead of keeping the base item.
                groupItems.Add(functionObject, item);

                // FilteredOutputValue
                functionObject = EFunctionObject.FilteredOutputValue;

                // Same repository lookup with FilteredOutputValue; a failure here also removes the
                // OutputValue added just above.
                item = deviceObjectsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                groupItems.Add(functionObject, item);

                // FilterBandwidth
                functionObject = EFunctionObject.FilterBandwidth;

                // Last lookup; reaching the Add after it means the group is complete.
                item = deviceObjectsRepository.GetDeviceObjectItem(DeviceType, functionsGroup, functionObject);
                groupItems.Add(functionObject, item);
            }
            catch (ArgumentException argEx)
            {
                // Covers both a duplicate key in Add and an ArgumentException from the base call
                // or the repository; all three cases end the same way.
                ex = argEx;
            }
            catch (ValueItemException vieEx)
            {
                // Handled exactly like ArgumentException; the code below does not distinguish
                // which of the two occurred.
                ex = vieEx;
            }

            // The clear makes a partly built group look the same as one that was never supported.
            // The getters then report EAcsObjectNotExist for every item of the group, including
            // the base items that did succeed.
            if (ex != null)
            {
                // can not init the device object item for this functions group...
                groupItems.Clear();
            }
            // Returned even when empty. InitObjectItems adds it under the group key either way,
            // which is why an unsupported group still passes the getters' first check and fails
            // only the second.
            return groupItems;
        }
    }
}
