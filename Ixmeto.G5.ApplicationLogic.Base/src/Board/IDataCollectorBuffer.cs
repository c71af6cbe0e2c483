/*
 * Exposes the data collector's sample buffer. It covers overflow status and reset, capacity and
 * available-sample counts, clearing, and reading samples grouped per channel.
 */
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IDataCollectorBuffer
    {
        DataCollectorBufferStatus GetBufferStatus(byte callerId = 0);


        bool ResetBufferOverflow(byte callerId = 0);


        uint GetMaximumNumberOfSamples(byte callerId = 0);


        uint GetNumberOfAvailableSamples(byte callerId = 0);


        bool ClearBuffer(byte callerId = 0);


        ushort GetNumberOfAvailableChannels(byte callerId = 0);


        IList<IDataChannelSamples> GetDataChannelSamples(byte callerId = 0);

        /// <summary>
        /// Has the same return shape as the parameterless overload, plus a uint count of samples to
        /// request.
        /// </summary>
        IList<IDataChannelSamples> GetDataChannelSamples(uint numberOfSamples, byte callerId = 0);

    }
}
