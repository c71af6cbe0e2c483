using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// The sensing.
    /// </summary>
    public sealed class Sensing : ApiBase
    {
        #region Constructors

        /// <summary>
        /// Blocks creation without a worker, which every public member needs.
        /// </summary>
        private Sensing()
        {

        }


        internal Sensing(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            Worker = new SenseWorker(system, logger, callerId);
            // Connects immediately so the sensing calls can be used right after construction.
            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        /// <summary>
        /// Releases the worker on disconnect; later calls fail the initialization check rather than
        /// hitting the null worker.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            if (!Initialized)
            {
                Worker.SetConnection(false, 0);
                Worker = null;
            }
        }

        #endregion

        #region Private

        private SenseWorker Worker { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// Enables the voltage sensing.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <see cref="IsVoltageSensingEnabled"/> was successfully changed.</returns>
        public bool EnableVoltageSensing()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Returns true only when the sensing state actually changed; a failed write
                // throws.
                return Worker.EnableVoltageSensing();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Disables the voltage sensing.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <see cref="IsVoltageSensingEnabled"/> was successfully changed.</returns>
        public bool DisableVoltageSensing()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.DisableVoltageSensing();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Checks if the voltage sensing is enabled.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if the voltage sensing is enabled.
        /// // this may be constant or controlled and depends on the hardware of the device.
        /// private bool IsVoltageSensingEnabled()
        /// {
        ///     return _sensing.IsVoltageSensingEnabled();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// <c>true</c> if the voltage sensing is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool IsVoltageSensingEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.IsVoltageSensingEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Gets the maximum voltage compensation value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// //  Gets the maximum voltage compensation value.
        /// private float GetMaximumVoltageCompensation()
        /// {
        ///     return _sensing.GetMaximumVoltageCompensation();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>Returns <c>maximum voltage compensation value.</c></returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public float GetMaximumVoltageCompensation()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The public name speaks of voltage compensation while the worker calls it the
                // sense voltage adjustment maximum; the two refer to the same value.
                return Worker.GetSenseVoltageAdjustmentMaximum();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Sets the maximum voltage compensation value.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// //  Sets the maximum voltage compensation value.
        /// private bool SetMaximumVoltageCompensation()
        /// {
        ///     return _sensing.SetMaximumVoltageCompensation(5.0F);
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns><c>true</c> if <see cref="GetMaximumVoltageCompensation"/> was successfully changed.</returns>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool SetMaximumVoltageCompensation(float maximum)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The value is passed on unchecked; range limits, if any, are left to the worker
                // and the device.
                return Worker.SetSenseVoltageAdjustmentMaximum(maximum);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Enables the voltage drop observation.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <see cref="IsVoltageDropObservationEnabled"/> was successfully changed.</returns>
        public bool EnableVoltageDropObservation()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Drop observation is switched separately from voltage sensing itself.
                return Worker.EnableSenseVoltageDropObservation();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Disables the voltage drop observation.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <see cref="IsVoltageDropObservationEnabled"/> was successfully changed.</returns>
        public bool DisableVoltageDropObservation()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.DisableSenseVoltageDropObservation();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Checks if the voltage drop observation is enabled.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if the voltage drop observation is enabled.
        /// // this may be constant or controlled and depends on the hardware of the device.
        /// private bool IsVoltageDropObservationEnabled()
        /// {
        ///     return _sensing.IsVoltageDropObservationEnabled();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// <c>true</c> if the voltage drop observation is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool IsVoltageDropObservationEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.IsSenseVoltageDropObservationEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Gets the voltage drop observation maximum level.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// //  Gets the voltage drop observation maximum level.
        /// private float GetVoltageDropObservationMaximumLevel()
        /// {
        ///     return _sensing.GetVoltageDropObservationMaximumLevel();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>Returns <c>voltage drop observation maximum level</c>.</returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public float GetVoltageDropObservationMaximumLevel()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetSenseVoltageDropObservationMaximumLevel();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Sets the voltage drop observation maximum level.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// //  Sets the voltage drop observation maximum level.
        /// private bool SetVoltageDropObservationMaximumLevel()
        /// {
        ///     return _sensing.SetVoltageDropObservationMaximumLevel(0.5F);
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns><c>true</c> if <see cref="GetVoltageDropObservationMaximumLevel"/> was successfully changed.</returns>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool SetVoltageDropObservationMaximumLevel(float level)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The level is forwarded as given with no range check in this class.
                return Worker.SetSenseVoltageDropObservationMaximumLevel(level);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Gets the voltage drop observation maximum delay.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// //  Gets the voltage drop observation maximum delay.
        /// private float GetVoltageDropObservationMaximumDelay()
        /// {
        ///     return _sensing.GetVoltageDropObservationMaximumDelay();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// Returns <c>voltage drop observation maximum delay</c> in seconds.
        /// </returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public float GetVoltageDropObservationMaximumDelay()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The delay is in seconds, as the return documentation states.
                return Worker.GetSenseVoltageDropObservationMaximumDelay();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Sets the voltage drop observation maximum delay.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// //  Sets the voltage drop observation maximum delay.
        /// private bool SetVoltageDropObservationMaximumDelay()
        /// {
        ///     return _sensing.SetVoltageDropObservationMaximumDelay(100.0F);
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns><c>true</c> if <see cref="GetVoltageDropObservationMaximumDelay"/> was successfully changed.</returns>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool SetVoltageDropObservationMaximumDelay(float delay)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The delay is passed on without validation; the example value of 100.0 means 100
                // seconds.
                return Worker.SetSenseVoltageDropObservationMaximumDelay(delay);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion
    }
}
