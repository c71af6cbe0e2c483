/*
 * Tracks which value items each named subscriber wants and pushes those subscriptions onto the
 * items. Items maps a subscriber name to its list of value items. AddValueItem and RemoveValueItem
 * edit that list, while SubscribeValueItems and UnsubscribeValueItems call AddSubscriber or
 * RemoveSubscriber on each listed item. ReleaseSubscriber undoes all of this and drops the name.
 * Most calls create the list on demand through GetSubscriberList, and the dictionary is read and
 * changed with no locking in this class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public class ValueItemUpdateDiscriminatorBase : IValueItemUpdateDiscriminatorBase
    {
        public ValueItemUpdateDiscriminatorBase()
        {
            Items = new Dictionary<string, List<ValueItem>>();
        }

        /// <summary>
        /// Registers a fresh id directly on the item without adding anything to Items; the id is
        /// returned even when valueItem is null or AddSubscriber throws, since that exception is
        /// swallowed.
        /// </summary>
        public string RegisterOnApplicationLifeTime(ValueItem valueItem)
        {
            // The N format gives 32 hex digits without hyphens.
            var subscriberID = Guid.NewGuid().ToString("N");

            if (valueItem != null)
            {
                try
                {
                    valueItem.AddSubscriber(subscriberID);
                }
                catch
                {
                }
            }

            return subscriberID;
        }

        /// <summary>
        /// Does nothing for a null item or an empty name; any exception from RemoveSubscriber is
        /// swallowed.
        /// </summary>
        public void UnregisterOnApplicationLifeTime(ValueItem valueItem, string subscriberName)
        {
            if ((valueItem != null) && (!string.IsNullOrEmpty(subscriberName)))
            {
                try
                {
                    valueItem.RemoveSubscriber(subscriberName);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Public, so outside code such as the subscription checker enumerates it and may hold the
        /// same list objects that the methods here clear.
        /// </summary>
        public Dictionary<string, List<ValueItem>> Items { get; }

        public void AddSubscriber(string subscriberName)
        {
            // An existing list is left untouched, so calling this twice for one name keeps the
            // items already added.
            if (!Items.ContainsKey(subscriberName))
            {
                Items[subscriberName] = new List<ValueItem>();
            }
        }

        /// <summary>
        /// Unsubscribes before clearing, since after Clear the items to unsubscribe are no longer
        /// known; the name stays registered with an empty list.
        /// </summary>
        public void InitSubscriber(string subscriberName)
        {
            // getting the subscriber list matching the subscriber name
            var subscriberList = GetSubscriberList(subscriberName);

            // first unsubscribing the list items
            UnsubscribeItems(subscriberName, subscriberList);

            //then initialising the list
            InitSubscriberList(subscriberList);
        }

        public void AddValueItem(string subscriberName, ValueItem valueItem)
        {
            if (valueItem != null)
            {
                // Set on the item regardless of how many subscribers list it; List.Add also allows
                // the same item to be added twice.
                valueItem.SubscribersInUse = true;
                // getting the subscriber list matching the subscriber name
                var subscriberList = GetSubscriberList(subscriberName);
                // add item to list
                AddValueItemInSubscriberList(subscriberList, valueItem);
            }
        }

        public void RemoveValueItem(string subscriberName, ValueItem valueItem)
        {
            if (valueItem != null)
            {
                // Cleared even if other subscribers still list the item; only the first matching
                // entry is removed from this list.
                valueItem.SubscribersInUse = false;
                // getting the subscriber list matching the subscriber name
                var subscriberList = GetSubscriberList(subscriberName);
                // remove item from list
                RemoveValueItemInSubscriberList(subscriberList, valueItem);
            }
        }
        public void SubscribeValueItems(string subscriberName)
        {
            // getting the subscriber list matching the subscriber name
            var subscriberList = GetSubscriberList(subscriberName);
            SubscribeItems(subscriberName, subscriberList);
        }

        public void UnsubscribeValueItems(string subscriberName)
        {
            // getting the subscriber list matching the subscriber name
            var subscriberList = GetSubscriberList(subscriberName);  
            UnsubscribeItems(subscriberName, subscriberList);
        }

        /// <summary>
        /// An unknown name gets a new empty list stored under it, so the edit and subscribe calls
        /// register names as a side effect.
        /// </summary>
        private List<ValueItem> GetSubscriberList(string subscriberName)
        {
            if (Items.ContainsKey(subscriberName))
            {
                return Items[subscriberName];
            }

            Items[subscriberName] = new List<ValueItem>();
            return Items[subscriberName];
        }

        /// <summary>
        /// Unknown names are ignored here, because GetSubscriberList would otherwise create an
        /// entry only to remove it again.
        /// </summary>
        public void ReleaseSubscriber(string subscriberName)
        {
            if (Items.ContainsKey(subscriberName))
            {
                // getting the subscriber list matching the subscriber name
                var subscriberList = GetSubscriberList(subscriberName);
                UnsubscribeItems(subscriberName, subscriberList);
                // Cleared before removal so that anyone still holding this list from Items sees it
                // empty.
                subscriberList?.Clear();
                Items.Remove(subscriberName);
            }
        }

        public string GetUniqueSubscriptionIdentifier(string subscriberName)
        {
            // Example: "Trend" gives "Trend_" followed by a hyphenated 36-character GUID; a null
            // name gives the GUID alone.
            return subscriberName != null ? subscriberName + "_" + Guid.NewGuid() : Guid.NewGuid().ToString();
        }

        public string CreateUniqueSubscriptionIdentifier(object subscriber)
        {
            // Uses the runtime type's short name, so a ValueItemString subscriber gives
            // "ValueItemString_" followed by a GUID.
            return subscriber != null
                ? subscriber.GetType().Name + "_" + Guid.NewGuid()
                : Guid.NewGuid().ToString();
        }

        #region privates
        private void InitSubscriberList(List<ValueItem> subscriberList)
        {
            subscriberList?.Clear();
        }

        private void AddValueItemInSubscriberList(List<ValueItem> subscriberList, ValueItem valueItem)
        {
            subscriberList?.Add(valueItem);
        }

        private void RemoveValueItemInSubscriberList(List<ValueItem> subscriberList, ValueItem valueItem)
        {
            if (subscriberList != null && subscriberList.Contains(valueItem))
            {
                subscriberList.Remove(valueItem);
            }
        }

        private void SubscribeItems(string subscriberName, List<ValueItem> subscriberList)
        {
            if (subscriberList == null)
                return;

            // An exception from one item is not caught, so it stops the loop and the remaining
            // items stay unsubscribed.
            foreach (ValueItem valueItem in subscriberList)
            {
                valueItem.AddSubscriber(subscriberName);
            }
        }

        private void UnsubscribeItems(string subscriberName, List<ValueItem> subscriberList)
        {
            if (subscriberList == null)
                return;

            try
            {
                // An exception on one item is swallowed and ends the loop, leaving later items
                // still subscribed.
                foreach (ValueItem valueItem in subscriberList)
                {
                    valueItem.RemoveSubscriber(subscriberName);
                }
            }
            catch
            {
            }
        }

        #endregion
    }


}
