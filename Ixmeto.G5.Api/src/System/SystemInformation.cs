/*
 * Returns the device's time stamp as a DateTime. SetConnection caches the system's time stamp
 * source. GetTimeStamp reads a raw value from that source, converts it with TimeStampConverter,
 * and wraps any failure through LogAndWrapException.
 */
using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// The system information.
    /// </summary>
    public sealed class SystemInformation : ApiBase
    {
        private readonly ISystem _system;
        private ITimeStamp _timeStamp;

        #region Constructors

        internal SystemInformation(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            // Cached here so GetTimeStamp does not look it up on the system on each call;
            // refreshed on every connect or disconnect.
            _timeStamp = _system.TimeStamp;
        }

        #endregion

        #region Public

        /// <summary>
        /// Gets the time stamp.
        /// </summary>
        public DateTime GetTimeStamp()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The raw read passes 0 rather than CallerId.
                return Ixmeto.Common.TimeStampConverter.ConvertToTimeStamp(_timeStamp.GetTimeStamp(0));
            }
            catch (Exception exception) {
                throw LogAndWrapException(exception);
            }
        }
        #endregion
    }
}
