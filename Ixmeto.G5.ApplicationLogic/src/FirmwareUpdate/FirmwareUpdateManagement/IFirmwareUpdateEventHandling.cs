using System;
using Ixmeto.G5.ApplicationLogic.Base.Board;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Allows to receive firmware update events. 
    /// </summary>
    public interface IFirmwareUpdateEventHandling
    {
        /// <summary>
        /// This event occurs whenever the firmware update data changes. 
        /// </summary>
        event EventHandler<FirmwareUpdateDataInformationChangedEventArgs> FirmwareUpdateDataInformationChanged;

        /// <summary>
        /// This event occurs when the type of the last firmware loader task changes. 
        /// </summary>
        event EventHandler<LastFirmwareLoaderUpdateTypeEventArgs> LastFirmwareLoaderUpdateTypeChanged;
    }
}
