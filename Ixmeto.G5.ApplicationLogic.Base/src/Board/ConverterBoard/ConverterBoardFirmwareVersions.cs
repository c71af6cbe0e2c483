/*
 * Adds a DAB lookup-table version read to the common firmware-version reads of a converter board.
 * Initialization resolves the base items from the slave-information group and then one extra item
 * from the same group. The parameterless InitObjectItems only picks the group, and the constructor
 * triggers it once.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public sealed class ConverterBoardFirmwareVersions : FirmwareVersions, IConverterBoardFirmwareVersion
{
    private IDeviceObjectItem _dabLookupTableVersionObjectItem;

    private ConverterBoardFirmwareVersions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId):
        base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        InitObjectItems();
    }

    public ConverterBoardFirmwareVersions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) : 
        this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    { }

    /// <summary>
    /// Reads through the item cached by init; after a failed init that item is null.
    /// </summary>
    public Version GetDabLookupTableVersion(byte callerId = 0)
    {
        return ReadVersion(_dabLookupTableVersionObjectItem, callerId);
    }

    #region Init
    public override bool InitObjectItems()
    {
        return InitObjectItems(EFunctionsGroups.SlaveInformation);
    }

    /// <summary>
    /// Calls base first, so the base items and the extra item are cleared together.
    /// </summary>
    public override void ResetObjectItems()
    {
        base.ResetObjectItems();
        _dabLookupTableVersionObjectItem = null;
    }
    
    /// <summary>
    /// Returns false without looking up the extra item when base init fails. A failed lookup also
    /// resets the base items, so a false result leaves nothing cached.
    /// </summary>
    protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
    {
        if (!base.InitObjectItems(functionsGroup))
        {
            return false;
        }

        var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

        Exception accessException = null;

        try
        {
            _dabLookupTableVersionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DabLookupTableVersion);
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
    #endregion
}
