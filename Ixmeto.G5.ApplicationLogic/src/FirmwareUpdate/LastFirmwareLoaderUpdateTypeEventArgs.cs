/*
 * Event arguments carrying one settable BroadcastFirmwareType value to event handlers.
 */
using Ixmeto.G5.ApplicationLogic.Base.Board;
using System;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    public class LastFirmwareLoaderUpdateTypeEventArgs : EventArgs
    {
        #region Properties

        public BroadcastFirmwareType LastBroadcastFirmwareType { get; set; }

        #endregion
    }
}
