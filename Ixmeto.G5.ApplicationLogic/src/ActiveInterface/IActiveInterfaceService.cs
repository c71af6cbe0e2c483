using System.Collections.Generic;
using System.Threading;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.ActiveInterface
{
    /// <summary>
    /// Interface to encapsulate access to active interface.
    /// </summary>
    public interface IActiveInterfaceService
    {
        /// <summary>
        /// Sets an access mode for an active interface.
        /// </summary>
        /// <param name="accessMode">Access mode for an active interface.</param>
        void SetAccessMode(ActiveInterfaceAccessMode accessMode);

        /// <summary>
        /// Gets an access mode for an active interface.
        /// </summary>
        /// <returns>Active interface access mode.</returns>
        ActiveInterfaceAccessMode GetAccessMode();

        /// <summary>
        /// Gets an active interface information.
        /// </summary>
        /// <returns>Active interface information details.</returns>
        ActiveInterfaceInformationDetails GetActiveInterfaceInformation();

        /// <summary>
        /// Check that active interface is present.
        /// </summary>
        /// <returns><see langword="true"/> if an active interface is present otherwise <see langword="false"/></returns>
        bool HasActiveInterface();

        /// <summary>
        /// Gets all connected interfaces.
        /// All interfaces with <see cref="ActiveInterfaceAccessMode.Undefined"/>
        /// did not respond within the timeout and are removed from the list.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>List of all connected interfaces</returns>
        IList<ActiveInterfaceInformationDetails> GetConnectedInterfaces(CancellationToken cancellationToken);

        /// <summary>
        /// Request an interface change.
        /// For self changes without request a request.
        /// </summary>
        void RequestInterface();

        /// <summary>
        /// Request an interface change.
        /// For self changes without request a request.
        /// </summary>
        /// <param name="activeInterfaceAccessMode">Set access mode</param>
        void RequestInterface(ActiveInterfaceAccessMode activeInterfaceAccessMode);

        /// <summary>
        /// Request an interface transfer.
        /// </summary>
        /// <param name="interfaceId">Id for interface transfer.</param>
        void TransferInterface(ActiveInterfaceId interfaceId);

        /// <summary>
        /// Saves a configuration for a destination interface.
        /// </summary>
        /// <param name="interfaceId">Id for destination interface.</param>
        void SaveConfiguration(ActiveInterfaceId interfaceId);

        /// <summary>
        /// Saves a configuration for a destination interface and change access mode.
        /// </summary>
        /// <param name="interfaceId">Id for destination interface.</param>
        /// <param name="accessMode">Access mode to be set.</param>
        void SaveConfiguration(ActiveInterfaceId interfaceId, ActiveInterfaceAccessMode accessMode);

        /// <summary>
        /// Set a driver interface name.
        /// </summary>
        /// <param name="interfaceName">Driver interface name</param>
        void SetInterfaceName(string interfaceName);

        /// <summary>
        /// Set the group id of the driver interface
        /// </summary>
        /// <param name="activeInterfaceGroupId">Group id of the driver interface</param>
        void SetGroupId(ActiveInterfaceGroupId activeInterfaceGroupId);
        
        /// <summary>
        /// Returns the id used for the own driver interface.
        /// </summary>
        /// <returns><see cref="ActiveInterfaceId"/>Returns the id used for the own driver interface.</returns>
        ActiveInterfaceId GetSelfInterfaceId();
    }
}
