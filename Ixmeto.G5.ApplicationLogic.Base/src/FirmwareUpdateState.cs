using System;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Firmware update states.
    /// </summary>
    [Serializable]
    public enum FirmwareUpdateState
    {
        /// <summary>Update is ready to start. Please set the command to prepare.</summary>
        Ready,

        /// <summary>Error during prepare. Set command value to none to clear the possible update.</summary>
        Error,

        /// <summary>Prepare of update done.             Length and command value are updated and OSAL                boot manager calls defined function.</summary>
        Prepare,

        /// <summary>Data request. The device is requesting the update data.             Data buffer size can be read with the corresponding funktion to know the maximum size.</summary>
        WaitForData,

        /// <summary>Update is in progress (depending on esss software version).</summary>
        Busy,

        /// <summary>Update is done. This state is valid until command value is set to none.</summary>
        Finish
    }
}
