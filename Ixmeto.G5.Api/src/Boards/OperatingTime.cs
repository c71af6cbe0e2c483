using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.Boards.Internals;

namespace Ixmeto.G5.Api.Boards
{
    /// <summary>
    /// Represents operating times.
    /// </summary>
    public class OperatingTime : ApiBase
    {

        /// <summary>
        /// Reset the relative operating time.
        /// </summary>
        public bool ResetRelativeOperatingTime()
        {
            // Unlike the firmware update methods, failures here are rethrown after wrapping rather
            // than turned into a return value.
            try
            {
                return Worker.ResetRelativeOperatingTime();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get the relative operating time.
        /// </summary>        
        public uint GetRelativeOperatingTime()
        {
            try
            {
                // The value comes straight from the worker and the unit is left to it.
                return Worker.GetRelativeOperatingTime();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Resets the relative operating time voltage on.
        /// </summary>
        /// <returns>True if command was accepted by the device.</returns>
        public bool ResetRelativeOperatingTimeVoltageOn()
        {
            try
            {
                return Worker.ResetRelativeOperatingTimeVoltageOn();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Get the relative operating time voltage on.
        /// </summary>
        /// <returns>Amount of seconds.</returns>
        public uint GetRelativeOperatingTimeVoltageOn()
        {
            try
            {
                // Seconds per the summary, held in a uint, which caps it at 4294967295 seconds,
                // about 136 years.
                return Worker.GetRelativeOperatingTimeVoltageOn();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }


        #region internal

        /// <summary>
        /// A private parameterless constructor leaves Worker null, so objects built this way fail
        /// on every call.
        /// </summary>
        OperatingTime() { }

        internal OperatingTime(BoardWorker boardWorker, ILogging logger): base(logger)
        {
            Worker = boardWorker;
        }

        /// <summary>
        /// Set only by the internal constructor, so one instance always talks to the same worker.
        /// </summary>
        BoardWorker Worker { get; }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // Only the flag changes; the caller id is ignored and none of the methods above read
            // Initialized.
            Initialized = connected;
        }

        #endregion
    }
}
