namespace Ixmeto.Common.Task
{
	public interface IPeriodicTask
	{
		/// <summary>
		/// Both values are milliseconds, matching the Ms suffix.
		/// </summary>
		int UpdateIntervallMs { get; set; }

		int DelayMs { get; set; }

		bool Start();

		bool Stop();

		bool IsTaskActive();
	}
}
