/*
 * Subject side of an observer setup. Each instance owns an Observers list made in its constructor;
 * AttachObserver and DetachObserver add or remove entries, and NotifyObservers passes one
 * NotificationEvent to all attached observers in the order they were attached.
 */
namespace Ch.Ixmeto.Common.DesignPatterns.Observer
{
    /// <summary>
    /// Represents the subject interface from the observer pattern.
    /// Observer pattern is a behavioral pattern.
    /// </summary>
    public abstract class ModelSubject : ISubject
    {
        protected readonly Observers PObservers;

        protected ModelSubject()
        {
            PObservers = new Observers();
        }

        public void AttachObserver(IObserver observer)
        {
            PObservers.Add(observer);
        }

        public void DetachObserver(IObserver observer)
        {
            if (PObservers != null)
            {
                PObservers.Remove(observer);
            }
        }

        public void NotifyObservers(NotificationEvent notificationEvent)
        {
            if (PObservers != null)
            {
                PObservers.Notify(notificationEvent);
            }
        }
    }
}
