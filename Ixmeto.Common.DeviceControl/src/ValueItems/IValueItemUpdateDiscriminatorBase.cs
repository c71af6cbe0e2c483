using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
	/// <summary>
	/// This class manages the update of ValueItems, we can add
	/// subscriber name and for each subscriber, a list value items
	/// are related. The valueitems in this list will be updated
	/// with the subscription of the subscriber
	/// Basically the mechanism is hanlded through subscriber, and valueitems
	/// are updated based on requests from subscriber
	/// </summary>
	public interface IValueItemUpdateDiscriminatorBase
	{
        /// <summary>
        /// Maps each subscriber name to the value items it keeps updated.
        /// </summary>
        Dictionary<string, List<ValueItem>> Items { get; }

        void AddSubscriber(string subscriberName);

        void AddValueItem(string subscriberName, ValueItem valueItem);

        /// <summary>
        /// Makes a name unique to this subscriber object for use with the other calls.
        /// </summary>
        string CreateUniqueSubscriptionIdentifier(object subscriber);

        string GetUniqueSubscriptionIdentifier(string subscriberName);

        void InitSubscriber(string subscriberName);

        /// <summary>
        /// Keeps an item updated for the whole application lifetime and returns the subscription
        /// name.
        /// </summary>
        string RegisterOnApplicationLifeTime(ValueItem valueItem);

        void ReleaseSubscriber(string subscriberName);

        void SubscribeValueItems(string subscriberName);

        /// <summary>
        /// Undoes RegisterOnApplicationLifeTime for the name it returned.
        /// </summary>
        void UnregisterOnApplicationLifeTime(ValueItem valueItem, string subscriberName);

        void UnsubscribeValueItems(string subscriberName);
    }
}
