/*
 * Sends system-level commands: it switches the output voltage on and resets the device through the
 * command interface the system exposes. The constructor rejects a null mediator, system or
 * communication object before it calls SetConnection. SetConnection stores the caller id and
 * connection flag and takes CommandsInterface from the system. Switching the voltage on first
 * raises the internal OnValidBaseLicenseAvailable event and then sends the command. A reset stops
 * communication, resets the device and disconnects the mediator, in that order.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// The system commands.
    /// </summary>
    public sealed class SystemCommands : Commands
    {
        #region Constructors

        private SystemCommands()
        {

        }

        /// <summary>
        /// Raised synchronously by SetVoltageOn before the voltage-on command. If a handler throws,
        /// the command is not sent, and the exception is wrapped like any other failure.
        /// </summary>
        internal event ValidBaseLicenseAvailableDelegate OnValidBaseLicenseAvailable;

        internal SystemCommands(SystemMediator systemMediator, ISystem system, ITopConIo topConIo, ILogging logger, byte callerId) : base(logger, callerId)
        {
            // All three checks run before SetConnection, which reads _system.
            _systemMediator = systemMediator ?? throw new ArgumentNullException(nameof(systemMediator));
            _system = system ?? throw new ArgumentNullException(nameof(system));
            _topConIo = topConIo ?? throw new ArgumentNullException(nameof(topConIo));

            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            // CommandsInterface is read again from the system on each connect or disconnect.
            CommandsInterface = _system.SystemCommands;
        }

        #endregion

        #region Public

        public override void SetVoltageOn()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                OnValidBaseLicenseAvailable?.Invoke();
                CommandsInterface.VoltageOn(CallerId);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Resets the system.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Resets the system.
        /// private void Reset()
        /// {
        ///     _systemCommands.Reset();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <exception cref="ApiException">
        /// Thrown if the reset operation fails.
        /// </exception>
        public override void Reset()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Communication stops before the reset command goes out, and the mediator
                // disconnects only after the reset call returns.
                _topConIo.StopCommunication();
                CommandsInterface.Reset(CallerId);
                _systemMediator.Disconnect();
            }
            catch (ValueItemException exception)
            {
                // since we switched to the new exception handling, at the moment, the stop communication is aborted with it.
                // then we need to resume the communication
                if (_topConIo.IsConnected) _topConIo.StartCommunication();
                // After a ValueItemException, communication restarts only if the connection is
                // still up; other exceptions leave it stopped.
                throw LogAndWrapException(exception);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion

        #region Private

        private readonly ISystem _system;
        private readonly ITopConIo _topConIo;
        private readonly SystemMediator _systemMediator;

        #endregion
    }
}
