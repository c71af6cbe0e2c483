/*
 * Returns the analog output ranges as a list. A second overload also takes a CancellationToken.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogOutputRanges
    {
        IList<AnalogOutputRange> GetRanges(byte callerId = 0);
        IList<AnalogOutputRange> GetRanges(CancellationToken cancellationToken, byte callerId = 0);
    }
}
