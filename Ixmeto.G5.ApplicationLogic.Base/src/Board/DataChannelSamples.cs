/*
 * Holds one channel's number and its time-tagged samples, both set once in the constructor and
 * exposed read-only.
 */
using System.Collections.Generic;


namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
  public class DataChannelSamples : IDataChannelSamples
  {
    public DataChannelSamples(ushort channelNumber, IList<ITimeTaggedData> channelData)
    {
      ChannelNumber = channelNumber;
      // The caller's list is kept by reference, so later changes to it show through Samples.
      Samples = channelData;
    }

    /// <inheritdoc />
    public ushort ChannelNumber { get; }

    /// <inheritdoc />
    public IList<ITimeTaggedData> Samples { get; }
  }
}
