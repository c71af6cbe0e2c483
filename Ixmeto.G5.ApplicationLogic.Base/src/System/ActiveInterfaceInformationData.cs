namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.G5.Common;

    /// <summary>
    /// Active Interface Information Details
    /// </summary>
    public class ActiveInterfaceInformationData : ActiveInterfaceInformationDetails, IActiveInterfaceInformationData
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="ActiveInterfaceInformationData">ActiveInterfaceInformationData</see> class.
        /// </summary>
        /// <param name="interfaceId">The interface identifier.</param>
        /// <param name="groupId">The group identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="isConnected">true if new active interface is connected.</param>
        public ActiveInterfaceInformationData(ActiveInterfaceId interfaceId, ActiveInterfaceGroupId groupId, string name, string description, bool isConnected)
            : base(interfaceId, name, isConnected)
        {
            // Group id and description are kept here; id, name and connection state live in the
            // base details.
            GroupId = groupId;
            Description = description;
        }

        #region Implementation of IActiveInterfaceInformationData

        /// <summary>
        /// Active Interface Group Id
        /// </summary>
        public ActiveInterfaceGroupId GroupId { get; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; }

        /// <summary>
        /// Active Interface Id
        /// </summary>
        ActiveInterfaceId IActiveInterfaceInformationData.InterfaceId => base.InterfaceId;

        /// <summary>
        /// Active Interface name
        /// </summary>
        string IActiveInterfaceInformationData.Name => base.Name;

        /// <summary>
        /// true if new active interface is connected.
        /// </summary>
        bool IActiveInterfaceInformationData.IsConnected => base.IsConnected;

        #endregion Implementation of IActiveInterfaceInformationData
    }
}
