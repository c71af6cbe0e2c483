using Ixmeto.G5.Api.System.Internals;
using System;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Provides access to the output measurement class.
    /// </summary>
    public sealed class OutputMeasurement : Api.Internals.ApiBase
    {
        /// <summary>
        /// Enables the output measurement at voltage off.
        /// </summary>
        /// <returns>true for success; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool EnableMeasurementAtVoltageOff()
        {
            // The initialization check sits outside the try block, so its exception is not logged
            // and wrapped a second time.
            ThrowExceptionIfNotInitialized();
            try
            {
                // The result is the worker's success flag; false is returned to the caller as is,
                // not turned into an exception.
                return Worker.EnableMeasurementAtVoltageOff();
            }
            catch (Exception ex)
            {
                // Every failure from the worker, including a null worker after disconnect, leaves
                // as the wrapped API exception.
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Disables the output measurement at voltage off.
        /// </summary>
        /// <returns>true for success; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool DisableMeasurementAtVoltageOff()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Worker.DisableMeasurementAtVoltageOff();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Determines the output measurement at voltage off is enabled or not.
        /// </summary>
        /// <returns>true, if the output measurement at voltage off is enabled; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool IsMeasurementAtVoltageOffEnabled()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // This reports only whether measurement at voltage off is enabled;
                // IsMeasurementActive below reports whether measurement is running.
                return Worker.IsMeasurementAtVoltageOffEnabled();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Determines if measurement is active or not.
        /// </summary>
        /// <returns>true, if measurement is active; otherwise false.</returns>
        /// <exception cref="G5ApiException">Thrown when the initialization failed.</exception>
        /// <exception cref="G5ApiException">Thrown when the communication fails.</exception>
        public bool IsMeasurementActive()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return Worker.IsMeasurementActive();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        #region Construct/Destruct.

        private OutputMeasurement()
        {
        }

        /// <summary>
        /// Creates an instance of the output measurement class.
        /// </summary>
        /// <param name="system">The system representing the top level object.</param>
        /// <param name="logger">The logging instance.</param>
        /// <param name="callerId">The value of the caller id.</param>
        internal OutputMeasurement(Ixmeto.G5.ApplicationLogic.Base.System.ISystem system, Ixmeto.Common.Logging.ILogging logger, byte callerId) : base(logger)
        {
            // As in OutputControl, the worker is created before SetConnection because a disconnect
            // would call into it.
            Worker = new OutputMeasurementWorker(system, logger, callerId);
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Sets the state of the connection.
        /// </summary>
        /// <param name="connected">true for connection established; otherwise disconnected.</param>
        /// <param name="callerId">The value of the caller id.</param>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            // An assignment used as a condition: a connect just records the state and returns.
            if (Initialized = connected)
            {
                return;
            }
            // The worker is disconnected before the reference is cleared; a second disconnect
            // would fail on the null worker.
            Worker.SetConnection(false, 0);
            Worker = null;
        }

        /// <summary>
        /// Gets or sets the instance using for worker - which is doing business logic and hardware accesses.
        /// </summary>
        OutputMeasurementWorker Worker { get; set; }

        #endregion
    }
}
