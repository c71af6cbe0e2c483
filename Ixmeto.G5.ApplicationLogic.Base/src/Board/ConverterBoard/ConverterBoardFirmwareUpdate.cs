/*
 * Specializes firmware-update handling for a converter board. The typed get and set methods fix
 * the generic firmware-type parameter to ConverterBoardFirmwareType, and the device object items
 * come from the software-update function group. Construction resolves them right away.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public sealed class ConverterBoardFirmwareUpdate : FirmwareUpdate, IConverterBoardFirmwareUpdate
{
    private ConverterBoardFirmwareUpdate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId):
        base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        InitObjectItems();
    }

    /// <summary>
    /// Takes the device type and ids from the board, so the board must already carry them when this
    /// runs.
    /// </summary>
    public ConverterBoardFirmwareUpdate(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) :
        this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    { }

    public ConverterBoardFirmwareType GetFirmwareType(byte callerId)
    {
        return GetFirmwareType<ConverterBoardFirmwareType>(callerId);
    }

    public bool SetFirmwareType(ConverterBoardFirmwareType firmwareType, byte callerId = 0)
    {
        return SetFirmwareType<ConverterBoardFirmwareType>(firmwareType, callerId);
    }

    /// <summary>
    /// Only the group is chosen here; the lookup itself happens in the base overload.
    /// </summary>
    public override bool InitObjectItems()
    {
        return InitObjectItems(EFunctionsGroups.SoftwareUpdate);
    }
}
