/*
 * Picks the firmware loader that matches the interface the update object implements. It passes the
 * loader that object, the firmware type unchanged and the assembly logger.
 */
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader
{
    /// <summary>
    /// This class creates Firmware loader objects.
    /// </summary>
    public class FirmwareLoaderFactory : IFirmwareLoaderFactory
    {
        /// <summary>
        /// The static logger object for the application.
        /// </summary>
        private readonly ILogging? _assemblyLogger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        /// <summary>
        /// Returns IFirmwareLoader object.
        /// </summary>
        /// <param name="firmwareUpdate">Firmware update interface object.</param>
        public IFirmwareLoader CreateFirmwareLoader(IFirmwareUpdate firmwareUpdate, Enum firmwareType)
        {
            // The checks run broadcast, then controller board, then converter board, and the first
            // match wins. An object implementing several of these interfaces gets the earliest
            // loader in that order.
            if (firmwareUpdate is IFirmwareBroadCast firmwareBroadcast)
            {
                // _assemblyLogger is read once, when the factory is created, and may be null.
                return new BroadcastFirmwareLoader(firmwareBroadcast, firmwareType, _assemblyLogger);
            }

            if (firmwareUpdate is IControllerBoardFirmwareUpdate controllerBoard)
            {
                return new ControllerBoardFirmwareLoader(controllerBoard, firmwareType, _assemblyLogger);
            }

            if (firmwareUpdate is IConverterBoardFirmwareUpdate converterBoard)
            {
                return new ConverterBoardFirmwareLoader(converterBoard, firmwareType, _assemblyLogger);
            }

            // Any other implementation ends here, and so does null, since an is pattern never
            // matches null.
            throw new ArgumentException("Invalid firmware update type selected. firmwareUpdate, firmwareType");
        }
    }
}
