/*
 * Creates an IFirmwareLoader for a firmware update and a firmware type.
 */
using System;
using Ixmeto.G5.ApplicationLogic.Base;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader
{
    public interface IFirmwareLoaderFactory
    {
        /// <summary>
        /// The System.Enum parameter accepts a value of any enum type.
        /// </summary>
        IFirmwareLoader CreateFirmwareLoader(IFirmwareUpdate firmwareUpdate, Enum firmwareType);
    }
}
