namespace Ixmeto.Common.DeviceControl.Models.Boards
{
    /// <summary>
    /// The manually set slave address range of a board (XML element SlaveAddressManual).
    /// </summary>
    public class AddressRange
    {
    }
}
