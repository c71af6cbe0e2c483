/*
 * Describes one stored CAN configuration as read-only id, name and ulong timestamp.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    public interface ICanMpConfigurationInformation
    {
        ushort Id { get; }

        string Name { get; }

        ulong TimeStamp { get; }
    }
}
