/*
 * Observer contract: implementers receive NotificationEvent updates through UpdateData.
 */
namespace Ch.Ixmeto.Common.DesignPatterns.Observer
{
	public interface IObserver
	{
		void UpdateData(NotificationEvent notificationEvent);
	}
}
