/*
 * Gives the flash addresses of the boot loader, factory firmware and firmware, and validates the
 * boot loader.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface ITopCon5FlashAccess
    {
        uint GetBootLoaderAddress(byte callerId = 0);


        uint GetFactoryFirmwareAddress(byte callerId = 0);


        uint GetFirmwareAddress(byte callerId = 0);


        bool ValidateBootLoader(byte callerId = 0);

    }
}
