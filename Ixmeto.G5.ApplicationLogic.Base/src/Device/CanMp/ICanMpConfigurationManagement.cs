/*
 * Stores or deletes CAN configurations by ushort id, and reports the actual configuration and how
 * many exist.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    public interface ICanMpConfigurationManagement
    {
        ICanMpConfigurationInformation GetActualConfiguration(byte callerId = 0);

        uint GetNumberOfConfigurations(byte callerId = 0);

        void StoreConfiguration(ushort id, string name, byte callerId = 0);

        void DeleteConfiguration(ushort id, byte callerId = 0);
    }
}
