/*
 * Queries which functions the analog outputs offer. Each query comes in two overloads, one of
 * which also takes a CancellationToken.
 */
using Ixmeto.G5.ApplicationLogic.Base.Device;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogOutputFunctions
    {
        IList<AnalogOutputFunction> GetFunctions(byte callerId = 0);
        IList<AnalogOutputFunction> GetFunctions(CancellationToken cancellationToken, byte callerId = 0);
        /// <summary>
        /// Returns each function wrapped in IDeviceItemSupportInformation rather than as a bare
        /// enum value.
        /// </summary>
        IList<IDeviceItemSupportInformation<AnalogOutputFunction>> GetFunctionsWithSupportInformation(byte callerId = 0);
        IList<IDeviceItemSupportInformation<AnalogOutputFunction>> GetFunctionsWithSupportInformation(CancellationToken cancellationToken, byte callerId = 0);
    }
}
