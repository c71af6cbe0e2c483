/*
 * Holds observers in a list that allows duplicates, and Notify calls UpdateData on each in
 * insertion order. Remove drops only the first matching entry.
 */
using System.Collections.Generic;

namespace Ch.Ixmeto.Common.DesignPatterns.Observer
{
    /// <summary>
    /// Implementation of IObserver collection for the observer pattern
    /// </summary>
    public class Observers
    {
        private readonly List<IObserver> _observers;

        public Observers()
        {
            _observers = new List<IObserver>();
        }

        public void Add(IObserver observer)
        {
            _observers.Add(observer);
        }

        public void Remove(IObserver observer)
        {
            _observers.Remove(observer);
        }

        public void Notify(NotificationEvent notificationEvent)
        {
            // Looping over a copy lets an observer attach or detach during notification; such
            // changes take effect from the next Notify.
            foreach (var observer in _observers.ToArray())
            {
                observer.UpdateData(notificationEvent);
            }
        }
    }
}
