using System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Class Commands
    /// Implements the <see cref="Ixmeto.G5.Api.Internals.ApiBase" />
    /// </summary>
    /// <seealso cref="Ixmeto.G5.Api.Internals.ApiBase" />
    public abstract class Commands : ApiBase
    {
        /// <summary>
        /// Gets or sets the commands interface.
        /// </summary>
        /// <value>The commands interface.</value>
        protected internal ICommands CommandsInterface { get; set; }

        /// <summary>
        /// Prevents a default instance of the <see cref="Commands"/> class from being created.
        /// </summary>
        protected Commands()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Commands"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="callerId">The caller identifier.</param>
        internal Commands(ILogging logger, byte callerId) : base(logger)
        {
            
        }

        /// <summary>
        /// Clears the system error.
        /// </summary>
        public virtual void ClearErrors()
        {
            // Every command first checks the connection, so calling before SetConnection(true,
            // ...) throws G5ApiException with reason NoConnection.
            this.ThrowExceptionIfNotInitialized();

            try
            {
                // CommandsInterface is only set through the property and this constructor never
                // assigns it, so a derived class or factory must set it before use.
                CommandsInterface.ClearErrors(this.CallerId);
            }
            catch (Exception ex)
            {
                // Any failure, including an existing G5ApiException, leaves as a G5ApiException.
                // It is logged once, and the original is kept as the inner exception.
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Clears the system warning.
        /// </summary>
        public virtual void ClearWarnings()
        {
            // Same pattern as ClearErrors: connection check first, then the call, then any
            // exception is logged and wrapped.
            this.ThrowExceptionIfNotInitialized();

            try
            {
                CommandsInterface.ClearWarnings(this.CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Clears all of the system incidents.
        /// </summary>
        public virtual void ClearIncidents()
        {
            // Checked before the try block, so the NoConnection exception is not wrapped a second
            // time.
            this.ThrowExceptionIfNotInitialized();

            try
            {
                CommandsInterface.ClearIncidents(this.CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Sets the voltage off.
        /// </summary>
        public virtual void SetVoltageOff()
        {
            // The caller identifier set by SetConnection goes with each device command.
            this.ThrowExceptionIfNotInitialized();

            try
            {
                CommandsInterface.VoltageOff(this.CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Sets the voltage on.
        /// </summary>
        public virtual void SetVoltageOn()
        {
            // The connection check comes before the device call, so no command is sent while
            // disconnected.
            this.ThrowExceptionIfNotInitialized();

            try
            {
                CommandsInterface.VoltageOn(this.CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Save all parameters to flash.
        /// </summary>
        public virtual void SaveSettings()
        {
            // The unit is asked to store its current parameters. A failure here comes back as a
            // wrapped G5ApiException, not a return value.
            this.ThrowExceptionIfNotInitialized();

            try
            {
                CommandsInterface.SaveSettings(this.CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Reset the system, equal to turning the system off and on again.
        /// </summary>
        public virtual void Reset()
        {
            // The reset request goes through the same wrapping as the other commands.
            this.ThrowExceptionIfNotInitialized();

            try
            {
                CommandsInterface.Reset(this.CallerId);
            }
            catch (Exception ex)
            {
                throw this.LogAndWrapException(ex);
            }
        }
    }
}
