/*
 * Sends the two voltage-on commands of the general function group to a converter board by writing
 * 1 to the matching device object. The constructor resolves both objects once through the shared
 * object-item repository, and the command methods then only write to the cached items.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public sealed class ConverterBoardCommands : Commands, IConverterBoardCommands
{
    private IDeviceObjectItem _voltageOnPrepareObjectItem;
    private IDeviceObjectItem _voltageOnLeaveObjectItem;

    public ConverterBoardCommands(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) :
        base(valueItemHelper, topConIo, board)
    {
        InitObjectItems();
    }

    /// <summary>
    /// Always returns true; the result does not reflect whether the write took effect.
    /// </summary>
    public bool VoltageOnPrepare(byte callerId)
    {
        WriteValue(_voltageOnPrepareObjectItem, (ushort)1, callerId);
        return true;
    }

    public bool VoltageOnLeave(byte callerId)
    {
        WriteValue(_voltageOnLeaveObjectItem, (ushort)1, callerId);
        return true;
    }

    #region Init
    /// <summary>
    /// Base items are resolved first, and nothing is looked up here if that fails. Either kind of
    /// caught lookup failure resets base and local items together, so the two voltage items end up
    /// both set or both null. Other exception types propagate.
    /// </summary>
    public override bool InitObjectItems()
    {
        if (!base.InitObjectItems())
        {
            return false;
        }

        var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
        var functionGroup = EFunctionsGroups.GeneralFunctions;

        Exception accessException = null;

        try
        {
            _voltageOnPrepareObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.VoltageOnPrepare);
            _voltageOnLeaveObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.VoltageOnLeave);
        }
        catch (ArgumentException ex)
        {
            accessException = ex;
        }
        catch (ValueItemException ex)
        {
            accessException = ex;
        }

        if (accessException != null)
        {
            ResetObjectItems();
            return false;
        }
        return true;
    }

    public override void ResetObjectItems()
    {
        base.ResetObjectItems();
        _voltageOnPrepareObjectItem = null;
        _voltageOnLeaveObjectItem = null;
    }
    #endregion
}
