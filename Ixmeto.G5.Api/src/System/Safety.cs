using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// The safety.
    /// </summary>
    public sealed class Safety : ApiBase
    {
        #region Constructors

        /// <summary>
        /// Closes off construction without a worker; instances come only from the internal
        /// constructor.
        /// </summary>
        private Safety()
        {

        }

        internal Safety(ISystem system, ILogging logger, byte callerId) : base(logger)
        {
            // The worker owns the device access; this class only guards the initialization state
            // and wraps exceptions.
            Worker = new SafetyWorker(system, logger, callerId);

            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        /// <summary>
        /// Disconnect releases the worker after passing caller id 0; calling it twice with false
        /// would dereference a null worker.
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

        /// <summary>
        /// Gets or sets the worker.
        /// </summary>
        private SafetyWorker Worker { get; set; }

        #endregion

        #region Public

        /// <summary>
        /// Enables the voltage off discharge output.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <cref>DischargeOutputAtVoltageOff</cref> was successfully changed.</returns>
        public bool EnableDischargeOutputAtVoltageOff()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // A false result means the setting did not change, while a failed write surfaces
                // as an exception.
                return Worker.EnableDischargeOutputAtVoltageOff();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Disables the voltage off discharge output.
        /// </summary>
        /// <exception cref="DeviceControlException">Thrown if write operation fails.</exception>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        /// <returns>Returns <c>true</c> if <cref>DischargeOutputAtVoltageOff</cref> was successfully changed.</returns>
        public bool DisableDischargeOutputAtVoltageOff()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Uses the same result rules as enabling: false for no change, an exception for a
                // failed write.
                return Worker.DisableDischargeOutputAtVoltageOff();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Checks if the voltage off discharge output is enabled.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Checks if the voltage off discharge output is enabled.
        /// // this may be constant or controlled and depends on the hardware of the device.
        /// private bool IsDischargeOutputAtVoltageOffEnabled()
        /// {
        ///     return _safety.IsDischargeOutputAtVoltageOffEnabled();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>
        /// <c>true</c> if the voltage off discharge output is enabled, otherwise <c>false</c>.
        /// </returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public bool IsDischargeOutputAtVoltageOffEnabled()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The value may be fixed by the hardware, so enabling or disabling can leave this
                // result unchanged.
                return Worker.IsDischargeOutputAtVoltageOffEnabled();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Gets the residual voltage state.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// //  Gets the residual voltage state.
        /// private ResidualVoltageState GetResidualVoltageState()
        /// {
        ///     return _safety.GetResidualVoltageState();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>The <see cref="ResidualVoltageState"/> object.</returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public ResidualVoltageState GetResidualVoltageState()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return Worker.GetResidualVoltageState();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }


        /// <summary>
        /// Gets the residual voltage level.
        /// </summary>
        /// <example>
        /// <![CDATA[
        /// Gets the residual voltage level.
        /// private float GetResidualVoltageLevel()
        /// {
        ///     return _safety.GetResidualVoltageLevel();
        /// }
        /// ]]>
        /// </example>
        /// <returns>The residual voltage level.</returns>
        /// <exception cref="ApiException">Thrown if something fails.</exception>
        public float GetResidualVoltageLevel()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The level is read through the worker on each call and is not stored here.
                return Worker.GetResidualVoltageLevel();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion
    }
}
