using Ixmeto.G5.ApplicationLogic.Base.Board;
using ParameterValueType = Ixmeto.Common.DeviceControl.Models.Parameters.ValueType;

namespace Ixmeto.G5.Control.Models.Scope;

/// <summary>
/// Represents the scope channel settings on a board.
/// </summary>
public interface IParameterScopeChannelSettings
{
    /// <summary>
    /// Caller identification.
    /// </summary>
    byte CallerId { get; set; }

    /// <summary>
    /// Maximal number of scope channels.
    /// </summary>
    ushort MaxScopeChannels { get; }

    /// <summary>
    /// Enables or disables a channel.
    /// </summary>
    void EnableChannel(ushort channelNo, bool enable);

    /// <summary>
    /// Writes the address of a channel to the board.
    /// </summary>
    void WriteAddressForChannelInBoard(ushort channelNo, uint addressValue);

    /// <summary>
    /// Reads the data type of a channel.
    /// </summary>
    ParameterValueType ReadChannelDataType(ushort channelNo);

    /// <summary>
    /// Writes the data type of a channel.
    /// </summary>
    void WriteChannelDataType(ushort channelNo, ParameterValueType dataTypeValue);

    /// <summary>
    /// Sets the board to work with.
    /// </summary>
    void SetBoard(IBoard board);
}
