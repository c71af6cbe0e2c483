/*
 * Subject contract: attach or detach observers and push a NotificationEvent to them.
 */
namespace Ch.Ixmeto.Common.DesignPatterns.Observer
{
	public interface ISubject
	{
		void AttachObserver(IObserver observer);
		void DetachObserver(IObserver observer);
		void NotifyObservers(NotificationEvent notificationEvent);
	}
}
