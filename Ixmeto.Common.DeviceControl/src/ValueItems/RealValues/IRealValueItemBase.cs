using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ConnectionMedium;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    /// <summary>
    /// A live device value addressed by a fixed index and subindex and refreshed through its
    /// channel.
    /// </summary>
    public interface IRealValueItemBase
    {
        /// <summary>
        /// property indicator to read after the write
        /// </summary>
        bool ReadAfterWrite { get; set; }

        /// <summary>
        /// property updates rate of the item updating frequency
        /// </summary>
        IoItemUpdateFrequencyT UpdateRate { get; set; }

        /// <summary>
        /// Dictionary index of the parameter.
        /// </summary>
        /// <remarks>Constant function assures this property cannot change</remarks>
        ushort Index { get; }

        /// <summary>
        /// Sub-index of the parameter.
        /// </summary>
        /// <remarks>Constant function assures this property cannot change</remarks>
        byte SubIndex { get; }

        /// <summary>
        /// How long a write waits for the device to answer.
        /// </summary>
        int WriteAnswerTimeout { get; set; }

        /// <summary>
        /// Updates the value item
        /// </summary>
        /// <remarks>The update of a valueitem happens only when
        /// the update rate is set to manully Which means there is no update
        /// triggered by the frequency of updating thread  
        /// </remarks>
        CommResultT Update();

        /// <summary>
        /// fire the onchanged with the current connection state and medium
        /// </summary>
        void UpdateResult(bool isConnected, EConnectionMedium connectionMedium);

        /// <summary>
        /// Outcome of the most recent communication.
        /// </summary>
        CommResultT Result { get; }

        /// <summary>
        /// Sets a flag that marks the item to be updated every time.
        /// </summary>
        void SetAlwaysUpdateFlag(bool doAlwaysUpdate);

        bool GetAlwaysUpdateFlag();

        /// <summary>
        /// communication channel where request item is can be sent to
        /// </summary>
        /// <remarks>Constant function assures this property cannot change</remarks>
        CommChannelProxy CommChannelProxy { get; }

        /// <summary>
        /// Tells whether the item may be updated at this moment.
        /// </summary>
        bool UpdateAllowed { get; }

        /// <summary>
        /// Marks whether subscribers are currently using the item.
        /// </summary>
        bool SubscribersInUse { get; set; }

        /// <summary>
        /// Adds or removes the named subscriber depending on add.
        /// </summary>
        void AddOrRemoveSubscriber(bool add, string subscriberName);

        /// <summary>
        /// Raised with the request data whenever the value changes.
        /// </summary>
        event RealValueItemChangedDelegate OnRealValueItemChangedEvent;
    }
}
