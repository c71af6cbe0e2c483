using System;

namespace Ixmeto.Common.DeviceAccess.DeviceSearcher
{
    /// <summary>
    /// This class can be used to pass progress information
    /// </summary>
    public class PercentCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// progress of the serial port search [%]
        /// </summary>
        public double PercentCompleted { get; set; }
    }
}
