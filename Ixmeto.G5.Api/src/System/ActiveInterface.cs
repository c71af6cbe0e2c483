using Ixmeto.G5.ApplicationLogic.ActiveInterface;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Active Interface setting and information.
    /// There is always only one allowed User at a time who is able to control the device.
    /// Actions like Set-settings, control-operations and other actions are normally only allowed for this device.
    /// ('Read Only settings' / 'Readback actions' are still independently allowed)
    /// In ordet to share this Active-Status with other users (another person working with this device) the 'Take Interface function' was implemented.
    /// Please read 'ActiveInterfaceAccessMode' documentation for the different options available and how to use it
    /// Important: When another interface request for the active interface status the GUI prompts a message which the user should answer. On automatic scripts
    /// this poses a problem since a message that is not answered fast enough triggers an alarm state. So when the functionality to request for an active interface is used,
    /// a G5 Message Box Monitor should be present which handles the message windows and answers them appropriately.
    /// </summary>
    public sealed class ActiveInterface : ApiBase
    {
        #region Public Api

        #region Active Interface

        /// <summary>
        /// Sets the access mode for this device. (Who is in charge)
        /// </summary>
        /// <param name="accessMode">Console -> No GUI is controlling this device / Gui -> The GUI is controlling this device.</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void SetAccessMode (ActiveInterfaceAccessMode accessMode)
        {
            // Every method checks initialization first, so a disconnected adapter throws before
            // the service is touched.
            ThrowExceptionIfNotInitialized();
            try
            {
                // Any service error is logged and rethrown as a wrapped API exception.
                ActiveInterfaceService.SetAccessMode (accessMode);
            }
            catch (Exception e)
            {
                throw LogAndWrapException (e);
            }
        }

        /// <summary>
        /// Returns the current access mode for this device. (Who is in charge)
        /// </summary>
        /// <returns>The current access mode of this device.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public ActiveInterfaceAccessMode GetAccessMode ()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActiveInterfaceService.GetAccessMode ();
            }
            catch (Exception e)
            {
                throw LogAndWrapException (e);
            }
        }

        /// <summary>
        /// Request to this device for a specific access mode. If there is already an interface in charge for this device, which is allowed to access this device com.
        /// This TransferInterface() for the responsible interface has to be called. If the responsible interface takes the interface, the access mode of the device is changed.
        /// If the interface is not taken in the required time the current access mode is not changed.
        /// </summary>
        /// <param name="accessMode">Consol.</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void RequestInterface (ActiveInterfaceAccessMode accessMode)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The access mode only changes if the interface in charge calls TransferInterface
                // in time; otherwise the mode stays as it was.
                ActiveInterfaceService.RequestInterface (accessMode);
            }
            catch (Exception e)
            {
                throw LogAndWrapException (e);
            }
        }

        /// <summary>
        /// This interface wants to transfer the control to another interface. (See RequestInterface() description)
        /// </summary>
        /// <param name="interfaceId">ID of the interface that is going to be transfered.</param>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public void TransferInterface (ActiveInterfaceId interfaceId)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The interface in charge calls this to hand control to the interface that sent
                // the request.
                ActiveInterfaceService.TransferInterface (interfaceId);
            }
            catch (Exception e)
            {
                throw LogAndWrapException (e);
            }
        }

        /// <summary>
        /// Returns all informations about the interface which is currently in charge for controlling this device.
        /// </summary>
        /// <returns>Informations about the interface currently in charge.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public ActiveInterfaceInformationDetails GetActiveInterfaceInformation ()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActiveInterfaceService.GetActiveInterfaceInformation ();
            }
            catch (Exception e)
            {
                throw LogAndWrapException (e);
            }
        }

        /// <summary>
        /// Checks if some interfaces are currently connected. If some interface is connected there is always one in charge.
        /// If not there may be still some informations about a previous interface (see: GetActiveInterfaceInformation()).
        /// </summary>
        /// <returns>True if there are active interfaces on the system.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public bool HasActiveInterface ()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return ActiveInterfaceService.HasActiveInterface ();
            }
            catch (Exception e)
            {
                throw LogAndWrapException (e);
            }
        }

        /// <summary>
        /// Reads all informations of interfaces which are currently connected.
        /// </summary>
        /// <returns>Informations about the connected interfaces.</returns>
        /// <exception cref="G5ApiException">Any operation fails.</exception>
        public IList<ActiveInterfaceInformationDetails> GetConnectedInterfaces ()
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // A fresh token that is never cancelled is passed, so this call cannot be aborted
                // from the API.
                return ActiveInterfaceService.GetConnectedInterfaces (new CancellationToken ( ));
            }
            catch (Exception e)
            {
                throw LogAndWrapException (e);
            }
        }
        #endregion Active Interface

        #endregion Public Api

        #region Private API

        private IActiveInterfaceService ActiveInterfaceService
        {
            get;
            set;
        }

        /// <summary>
        /// Kept private so that instances are always built with a service.
        /// </summary>
        private ActiveInterface ()
        {
        }

        /// <summary>
        /// Adapter for the service providing methods to transfer active interfaces.
        /// </summary>
        internal ActiveInterface (IActiveInterfaceService activeInterfaceService, ILogging logger, byte callerId)
            : base (logger)
        {
            // The service is not null-checked, so a null here only fails on the first call, as a
            // wrapped exception.
            ActiveInterfaceService = activeInterfaceService;
            // A new adapter counts as connected at once; it holds no other connection state.
            SetConnection (true, callerId);
        }

        protected internal override void SetConnection (bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }
        #endregion Private API
    }
}
