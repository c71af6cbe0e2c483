/*
 * Provides low-level flash access. It offers geometry queries (format, page, block and total
 * size), a command setter using FlashCommand with FlashState feedback, and a start address that
 * can be set and read. Data is written and read through a buffer with explicit sizes, and a
 * FlashReturnCode can be queried. Erase and programming are separate operations, and each has its
 * own FlashOperationState getter and error reset.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IFlashAccess
    {
        uint GetFlashInterfaceVersion(byte callerId = 0);


        FlashFormat GetFlashFormat(byte callerId = 0);


        uint GetPageSize(byte callerId = 0);


        uint GetBlockSize(byte callerId = 0);


        uint GetFlashSize(byte callerId = 0);


        bool SetCommand(FlashCommand command, byte callerId = 0);


        FlashState GetFlashState(byte callerId = 0);


        bool SetStartAddress(uint address, byte callerId = 0);


        uint GetStartAddress(byte callerId = 0);


        bool WriteData(byte[] data, uint dataSize, byte callerId = 0);


        bool SetReadDataSize(uint dataSize, byte callerId = 0);


        byte[] ReadData(uint dataSize, byte callerId = 0);


        bool ResetDataBuffer(byte callerId = 0);


        uint GetDataBufferSize(byte callerId = 0);


        FlashReturnCode GetReturnCode(byte callerId = 0);


        bool EraseData(byte callerId = 0);


        bool ResetEraseError(byte callerId = 0);


        bool StartProgramming(byte callerId = 0);


        FlashOperationState GetFlashWriteState(byte callerId = 0);


        bool ResetWriteError(byte callerId = 0);


        FlashOperationState GetFlashEraseState(byte callerId = 0);

    }
}
