using System;

namespace Ixmeto.Common.Logging
{
    #region Enums

    /// <summary>
    /// Off has no branch in WriteLogEntry, so it writes nothing; values are not in severity order.
    /// </summary>
    [Serializable]
	public enum LoggingLevels
	{
		Info,
		Warning,
		Error,
		Fatal,
		Debug,
        Off,
        /// <summary>
        /// Finer than Debug; appended so the numbers above stay.
        /// </summary>
        Trace
	}

    #endregion
}
