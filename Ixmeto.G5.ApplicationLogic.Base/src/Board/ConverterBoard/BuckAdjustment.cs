/*
 * Exposes one converter board's buck-adjustment calibration and measurement points as monitorable
 * value items. These are a current offset, gain, raw value and filtered value for each phase, plus
 * single DC load voltage, filter bandwidth and comparator items. InitObjectItems looks up each
 * device object item in the repository under the BuckAdjustment functions group for the board's
 * device type. It stores the per-phase items in four dictionaries and the rest in fields. The
 * getters then pass a stored item, the caller's update frequency and caller id to the inherited
 * GetValueItem. InitObjectItems runs from the constructor and may be rerun; it resets first, and a
 * caught lookup failure resets everything again and returns false.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public sealed class BuckAdjustment : DataMonitoring, IBuckAdjustmentMonitoring
{
    #region Fields

    /// <summary>
    /// The seven single-instance object items; each holds what the last InitObjectItems found, or
    /// null after ResetObjectItems or a failed initialization.
    /// </summary>
    private IDeviceObjectItem _dcLoadMVoltageOffsetObjectItem;
    private IDeviceObjectItem _dcLoadMVoltageGainObjectItem;
    private IDeviceObjectItem _dcLoadMVoltageRawValueObjectItem;
    private IDeviceObjectItem _dcLoadMVoltageFilterdOutputValueObjectItem;
    private IDeviceObjectItem _filterBandWidthObjectItem;
    private IDeviceObjectItem _comparatorOffsetObjectItem;
    private IDeviceObjectItem _comparatorGainObjectItem;

    /// <summary>
    /// Keyed by phase; only PhaseA and PhaseB are filled, so any other phase makes the getters throw
    /// EAcsObjectNotExist.
    /// </summary>
    private readonly Dictionary<DoublePhase, IDeviceObjectItem> _currentOffsetObjectItems;
    private readonly Dictionary<DoublePhase, IDeviceObjectItem> _currentGainObjectItems;
    private readonly Dictionary<DoublePhase, IDeviceObjectItem> _currentRawValueObjectItems;
    private readonly Dictionary<DoublePhase, IDeviceObjectItem> _currentFilterdOutputValueObjectItems;

    #endregion

    #region Constructors

    /// <summary>
    /// The public constructor unpacks the board into device type, device id and board id for the
    /// base class, then delegates here.
    /// </summary>
    private BuckAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
        G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        // The maps must exist before InitObjectItems runs, because it clears and fills them;
        // creating them after that call would make it fail on a null map.
        _currentOffsetObjectItems = new Dictionary<DoublePhase, IDeviceObjectItem>();
        _currentGainObjectItems = new Dictionary<DoublePhase, IDeviceObjectItem>();
        _currentRawValueObjectItems = new Dictionary<DoublePhase, IDeviceObjectItem>();
        _currentFilterdOutputValueObjectItems = new Dictionary<DoublePhase, IDeviceObjectItem>();

        // The bool result is ignored, so a failed scalar lookup leaves a constructed object with
        // reset items. An exception from the per-phase fill is not caught and leaves the
        // constructor.
        InitObjectItems();
    }

    // ReSharper disable once MemberCanBeProtected.Global
    public BuckAdjustment(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo,
        IBoard board)
        : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    {
    }

    #endregion

    #region IConverterBuckControlMonitoring Members

    public ValueItem GetCurrentOffsetValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0)
    {
        // An empty map after a failed or reset initialization also lands here, so callers get
        // EAcsObjectNotExist instead of a KeyNotFoundException.
        if (!_currentOffsetObjectItems.ContainsKey(phase))
            // ReSharper disable once UseObjectOrCollectionInitializer
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

        // For PhaseA this is the item looked up as MasterCurrentOffset, for PhaseB the one looked
        // up as SlaveCurrentOffset; the same Master/Slave split holds for the three getters below.
        return GetValueItem(_currentOffsetObjectItems[phase], updateFrequency, callerId);
    }

    public ValueItem GetCurrentGainValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0)
    {
        if (!_currentGainObjectItems.ContainsKey(phase))
            // ReSharper disable once UseObjectOrCollectionInitializer
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

        return GetValueItem(_currentGainObjectItems[phase], updateFrequency, callerId);
    }

    public ValueItem GetCurrentRawValueValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0)
    {
        if (!_currentRawValueObjectItems.ContainsKey(phase))
            // ReSharper disable once UseObjectOrCollectionInitializer
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

        return GetValueItem(_currentRawValueObjectItems[phase], updateFrequency, callerId);
    }

    public ValueItem GetCurrentFilteredOutputValueValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0)
    {
        if (!_currentFilterdOutputValueObjectItems.ContainsKey(phase))
            // ReSharper disable once UseObjectOrCollectionInitializer
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);

        return GetValueItem(_currentFilterdOutputValueObjectItems[phase], updateFrequency, callerId);
    }

    public ValueItem GetDcLoadMVoltageOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        // Unlike the phase getters there is no presence check; whatever the field holds, including
        // null after a reset, is passed straight to GetValueItem.
        return GetValueItem(_dcLoadMVoltageOffsetObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetDcLoadMVoltageGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_dcLoadMVoltageGainObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetDcLoadMVoltageRawValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_dcLoadMVoltageRawValueObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetDcLoadMVoltageFilteredOutputValueValueItem(IoItemUpdateFrequencyT updateFrequency,
        byte callerId = 0)
    {
        return GetValueItem(_dcLoadMVoltageFilterdOutputValueObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetFilterBandWidthValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_filterBandWidthObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetComparatorOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_comparatorOffsetObjectItem, updateFrequency, callerId);
    }

    public ValueItem GetComparatorGainValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
    {
        return GetValueItem(_comparatorGainObjectItem, updateFrequency, callerId);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Tries to initialize the object items used to support this class.
    /// </summary>
    /// <exception cref="ValueItemException">Exception message contains error.</exception>
    public override bool InitObjectItems()
    {
        var repository = DeviceObjectItemRepository.Instance;
        // Every lookup in this class uses this one group together with the DeviceType from the
        // base class, so only the EFunctionObject differs between items.
        const EFunctionsGroups functionsGroup = EFunctionsGroups.BuckAdjustment;

        // Clearing first is required: the per-phase fill uses Dictionary.Add, which throws
        // ArgumentException on a key that is already present, so a second run without reset would
        // fail at PhaseA.
        ResetObjectItems();
        // These two calls sit outside the try below, so an ArgumentException or ValueItemException
        // they raise is not turned into false but propagates to the caller.
        InitObjectItems(functionsGroup, DoublePhase.PhaseA);
        InitObjectItems(functionsGroup, DoublePhase.PhaseB);

        // Only ArgumentException and ValueItemException are caught; any other exception type from
        // a lookup escapes, and the items assigned before it stay set.
        Exception exception = null;
        try
        {
            // Load monitoring
            _dcLoadMVoltageOffsetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.DcLoadMVoltageOffset);
            _dcLoadMVoltageGainObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.DcLoadMVoltageGain);
            _dcLoadMVoltageRawValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.DcLoadMVoltageRawValue);
            _dcLoadMVoltageFilterdOutputValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.DcLoadMVoltageFilterdOutputValue);

            _filterBandWidthObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.FilterBandWidth);
            _comparatorOffsetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.ComparatorOffset);

            _comparatorGainObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                EFunctionObject.ComparatorGain);
        }
        catch (ArgumentException argumentException)
        {
            exception = argumentException;
        }
        catch (ValueItemException valueItemException)
        {
            exception = valueItemException;
        }

        if (exception != null)
        {
            // This reset also empties the phase maps filled just above, so a failure among the
            // seven scalar lookups leaves no partial state: every phase getter then throws and
            // every field is null.
            ResetObjectItems();
            return false;
        }

        // Reached only when both phases were filled and all seven scalar lookups completed without
        // a caught exception.
        return true;
    }

    /// <summary>Resets (re-initializes) the object items used to support this class.</summary>
    public override void ResetObjectItems()
    {
        // Does not call a base reset; it only clears this class's maps and nulls its seven fields.
        _currentOffsetObjectItems.Clear();
        _currentGainObjectItems.Clear();
        _currentRawValueObjectItems.Clear();
        _currentFilterdOutputValueObjectItems.Clear();

        _dcLoadMVoltageOffsetObjectItem = null;
        _dcLoadMVoltageGainObjectItem = null;
        _dcLoadMVoltageRawValueObjectItem = null;
        _dcLoadMVoltageFilterdOutputValueObjectItem = null;

        _filterBandWidthObjectItem = null;
        _comparatorOffsetObjectItem = null;
        _comparatorGainObjectItem = null;
    }

    #endregion

    #region Private Methods

    /// <summary>Initializes the object items used to support this class.</summary>
    private void InitObjectItems(EFunctionsGroups functionsGroup, DoublePhase phase)
    {
        // Fills all four phase maps with one entry for the given phase, choosing the Master object
        // items for PhaseA and the Slave ones for PhaseB.
        var repository = DeviceObjectItemRepository.Instance;

        // Stays null for a phase other than PhaseA or PhaseB, and that null is still added under
        // the phase key.
        IDeviceObjectItem currentOffsetObjectItem = null;
        IDeviceObjectItem currentGainObjectItem = null;
        IDeviceObjectItem currentRawValueObjectItem = null;
        IDeviceObjectItem currentFilteredOutputValueObjectItem = null;
        // A phase outside these two cases skips both branches and performs no repository lookups.
        switch (phase)
        {
            case DoublePhase.PhaseA:
                currentOffsetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.MasterCurrentOffset);
                currentGainObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.MasterCurrentGain);

                currentRawValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.MasterCurrentRawValue);
                currentFilteredOutputValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.MasterCurrentFilterdOutputValue);
                break;
            case DoublePhase.PhaseB:
                currentOffsetObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.SlaveCurrentOffset);
                currentGainObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.SlaveCurrentGain);

                currentRawValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.SlaveCurrentRawValue);
                currentFilteredOutputValueObjectItem = repository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.SlaveCurrentFilterdOutputValue);
                break;
        }

        // ReSharper disable UsageOfDefaultStructEquality
        _currentOffsetObjectItems.Add(phase, currentOffsetObjectItem);
        _currentGainObjectItems.Add(phase, currentGainObjectItem);

        _currentRawValueObjectItems.Add(phase, currentRawValueObjectItem);
        _currentFilterdOutputValueObjectItems.Add(phase, currentFilteredOutputValueObjectItem);
        // ReSharper restore UsageOfDefaultStructEquality
    }

    #endregion
}
