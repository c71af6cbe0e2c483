/*
 * Returns the analog input ranges as a list. A second overload also takes a CancellationToken.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogInputRanges
    {
        IList<AnalogInputRange> GetRanges(byte callerId = 0);
        IList<AnalogInputRange> GetRanges(CancellationToken cancellationToken, byte callerId = 0);
    }
}
