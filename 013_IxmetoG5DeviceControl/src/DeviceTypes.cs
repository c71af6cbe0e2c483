using System;

namespace Ixmeto.G5.DeviceControl
{
    [Serializable]
    public enum G5DeviceType
    {
        /// <summary>
        /// Values 200 and 201 give the numeric type for each board.
        /// </summary>
        Unknown = 0,
        ControllerBoard = 200,
        ConverterBoard = 201,
    }

    /// <summary>
    /// Passes the affected connection so handlers can query its state.
    /// </summary>
    public delegate void ConnectionChangedDelegate(ITopConIo topConIo);
}
