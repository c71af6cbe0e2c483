using System;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Status of the HMI Firmware Update.
    /// </summary>
    [Serializable]
    public enum HmiUpdateState
    {
        /// <summary>
        /// Ready is the default value because it is declared first.
        /// </summary>
        Ready,
        Error,
        FileUpload,
        RaucInstall,
        WaitForReboot,
        Finish
    }
}
