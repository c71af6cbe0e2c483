/*
 * Extends flash access with converter-specific queries and switches: firmware section and size per
 * Cpu, flash selection, the FPGA design address and finalization, and two overwrite guards. The
 * bootloader guard and the active-firmware guard each come as an enable, disable and query trio.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardFlashAccess : IFlashAccess
{
    FirmwareSection GetFirmwareUpdateSection(Cpu cpu, byte callerId = 0);
    FlashSelection GetFlashSelection(byte callerId = 0);
    bool SetFlashSelection(FlashSelection flashSelection, byte callerId = 0);
    uint GetFpgaDesignAddress(byte callerId = 0);
    bool FinalizeFpgaUpdate(byte callerId = 0);
    uint GetFirmwareSize(Cpu cpu, byte callerId = 0);
    bool EnableBootLoaderOverwrite(byte callerId=0);
    bool DisableBootLoaderOverwrite(byte callerId=0);
    bool IsBootLoaderOverwriteEnabled(byte callerId=0);
    bool EnableActiveFirmwareOverwrite(byte callerId=0);
    bool DisableActiveFirmwareOverwrite(byte callerId=0);
    bool IsActiveFirmwareOverwriteEnabled(byte callerId=0);

}
