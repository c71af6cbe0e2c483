using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.Control.Models.Scope;

/// <summary>
/// Represents the scope information of a board.
/// </summary>
public interface IParameterScopeInformation
{
    /// <summary>
    /// Caller identification.
    /// </summary>
    byte CallerId { get; set; }

    /// <summary>
    /// Reads the scope interface version of the board.
    /// </summary>
    ushort GetInterfaceVersion();

    /// <summary>
    /// Returns the current trigger value as text, formatted using the given data type and scale
    /// factor.
    /// </summary>
    string CurrentTriggerValue(string dataType, float scaleFactor);

    ushort GetMaximumNumberOfSamplesPerChannel();

    ushort GetBufferSize();

    /// <summary>
    /// Number of samples collected so far in the current recording.
    /// </summary>
    ushort GetNumberOfCollectedSamples();

    ushort GetMaximumNumberOfChannels();

    uint GetTimeBase();

    ushort GetState();

    ushort GetNumberOf16BitWordsPerTransfer();

    uint GetScopeChannelDataBufferMaximumLength();

    int GetTriggerEventTime();

    ushort GetNumberOfDetectedSampleTriggerDependent();

    /// <summary>
    /// Reads one block of channel data with the requested size in bytes.
    /// </summary>
    byte[] GetChannelDataBlock(uint blockSize);

    /// <summary>
    /// Sets the board to work with.
    /// </summary>
    void SetBoard(IBoard board);

    /// <summary>
    /// Flag if the scope is ready.
    /// </summary>
    bool Ready { get; }

    /// <summary>
    /// Time stamp of the samples, read from the board.
    /// </summary>
    ulong GetSampleTimeStamp();

    /// <summary>
    /// Time stamp of the trigger event, read from the board.
    /// </summary>
    ulong GetTriggerTimeStamp();
}
