/*
 * Formats the flash file system, reports the status of the format command, and gives free and used
 * space as uint values for the whole file system and for function generator sequences, parameters,
 * CanMp and logging, plus the total number of files.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public interface IFlashFileSystem
    {
        bool Format(byte callerId = 0);
        FlashFileSystemFormatCommandStatus GetFormatCommandStatus(byte callerId = 0);
        uint GetTotalFreeSpace(byte callerId = 0);
        uint GetTotalUsedSpace(byte callerId = 0);
        uint GetTotalNumberOfFiles(byte callerId = 0);
        uint GetFunctionGeneratorSequenceFreeSpace(byte callerId = 0);
        uint GetFunctionGeneratorSequenceUsedSpace(byte callerId = 0);
        uint GetParameterFreeSpace(byte callerId = 0);
        uint GetParameterUsedSpace(byte callerId = 0);
        uint GetCanMpFreeSpace(byte callerId = 0);
        uint GetCanMpUsedSpace(byte callerId = 0);
        uint GetLoggingFreeSpace(byte callerId = 0);
        uint GetLoggingUsedSpace(byte callerId = 0);
    }
}
