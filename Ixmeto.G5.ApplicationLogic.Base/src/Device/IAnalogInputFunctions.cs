/*
 * Queries which functions the analog inputs offer. Each query comes in two overloads, one of which
 * also takes a CancellationToken.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogInputFunctions
    {
        IList<AnalogInputFunction> GetFunctions(byte callerId = 0);
        IList<AnalogInputFunction> GetFunctions(CancellationToken cancellationToken, byte callerId = 0);
        /// <summary>
        /// Returns each function wrapped in IDeviceItemSupportInformation rather than as a bare
        /// enum value.
        /// </summary>
        IList<IDeviceItemSupportInformation<AnalogInputFunction>> GetFunctionsWithSupportInformation(byte callerId = 0);
        IList<IDeviceItemSupportInformation<AnalogInputFunction>> GetFunctionsWithSupportInformation(CancellationToken cancellationToken, byte callerId = 0);
    }
}
