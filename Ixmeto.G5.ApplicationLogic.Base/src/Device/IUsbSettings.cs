/*
 * Reads and writes the USB service interface baud rate and seven UInt32 error counters: total,
 * timeout, break, framing, parity, overrun and other. Each counter has a matching Get and Set
 * pair, and every setter returns bool, so counters can be written as well as read.
 */
using System;
using Ixmeto.Common.DeviceAccess.DeviceSearcher;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IUsbSettings
    {
        /*
         * Get/Set USB service interface baud rate
         */
        BaudRate GetBaudRate(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        bool SetBaudRate(BaudRate baudRate, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get USB service interface Errors
         */
        UInt32 GetTotalErrorCount(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Each setter takes the whole new value rather than an increment, so passing 0 clears that
        /// counter.
        /// </summary>
        bool SetTotalErrorCount(UInt32 errorCount, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        UInt32 GetTimeoutErrorCount(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        bool SetTimeoutErrorCount(UInt32 errorCount, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        UInt32 GetBreakErrorCount(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        bool SetBreakErrorCount(UInt32 errorCount, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        UInt32 GetFramingErrorCount(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        bool SetFramingErrorCount(UInt32 errorCount, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        UInt32 GetParityErrorCount(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        bool SetParityErrorCount(UInt32 errorCount, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        UInt32 GetOverrunErrorCount(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        bool SetOverrunErrorCount(UInt32 errorCount, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        UInt32 GetOtherErrorCount(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        bool SetOtherErrorCount(UInt32 errorCount, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
