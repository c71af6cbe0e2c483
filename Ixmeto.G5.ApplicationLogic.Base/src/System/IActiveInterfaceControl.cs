namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.G5.Common;

    /// <summary>
    /// Controls which interface is active, and the identity of the calling interface itself.
    /// </summary>
    public interface IActiveInterfaceControl
    {
        /// <summary>
        /// Gets the identifier of the active interface.
        /// </summary>
        /// <returns>The interface identifier.</returns>
        ActiveInterfaceId GetActiveId(byte callerId = 0);

        /// <summary>
        /// Gets the access mode.
        /// </summary>
        /// <returns>The current access mode.</returns>
        ActiveInterfaceAccessMode GetAccessMode(byte callerId = 0);

        /// <summary>
        /// Sets the access mode.
        /// </summary>
        /// <param name="accessMode">The new access mode.</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> if the value was not accepted.</returns>
        bool SetAccessMode(ActiveInterfaceAccessMode accessMode, byte callerId = 0);

        /// <summary>
        /// Requests the interface (fails if the active interface has access mode locked)
        /// </summary>
        /// <returns><c>true</c> if the operation succeeded; otherwise: <c>false</c></returns>
        bool RequestInterface(byte callerId = 0);

        /// <summary>
        /// Transfers the active interface (fails if the active interface has access mode locked or does not match requested interface id)
        /// </summary>
        /// <param name="targetId">requesting Interface id</param>
        /// <returns><c>true</c> if the operation succeeded; otherwise: <c>false</c></returns>
        bool TransferInterface(ActiveInterfaceId targetId, byte callerId = 0);

        /// <summary>
        /// Gets the interface identifier.
        /// </summary>
        /// <returns>The interface identifier.</returns>
        ActiveInterfaceId GetSelfInterfaceId(byte callerId = 0);

        /// <summary>
        /// Gets the interface group identifier.
        /// </summary>
        /// <returns>The interface group identifier.</returns>
        ActiveInterfaceGroupId GetSelfGroupId(byte callerId = 0);

        /// <summary>
        /// Sets the interface group identifier.
        /// </summary>
        /// <param name="groupId">The new interface group identifier.</param>
        /// <returns><c>true</c> if the operation was successful, <c>false</c> if the value was not accepted.</returns>
        bool SetSelfGroupId(ActiveInterfaceGroupId groupId, byte callerId = 0);

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>The name.</returns>
        string GetSelfName(byte callerId = 0);

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="name">The new name.</param>
        bool SetSelfName(string name, byte callerId = 0);

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <returns>The description.</returns>
        string GetSelfDescription(byte callerId = 0);

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="description">The new description.</param>
        bool SetSelfDescription(string description, byte callerId = 0);
    }
}
