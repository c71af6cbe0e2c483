/*
 * Samples of one data collector channel, each holding a time stamp and raw bytes.
 */
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IDataChannelSamples
    {
        ushort ChannelNumber { get; }

        IList<ITimeTaggedData> Samples { get; }

    }
}
