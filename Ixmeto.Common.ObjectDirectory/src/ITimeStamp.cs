using System;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Time stamp holding one moment as both local and UTC dates.
    /// </summary>
    public interface ITimeStamp
    {
        /// <summary>
        /// Gets or sets the local date.
        /// </summary>
        /// <value>
        /// The local date.
        /// </value>
        DateTime LocalDate { get; set; }

        /// <summary>
        /// Gets or sets the UTC date.
        /// </summary>
        /// <value>
        /// The UTC date.
        /// </value>
        DateTime UtcDate { get; set; }

        /// <summary>
        /// Refreshes the time stamp.
        /// </summary>
        void Refresh();
    }
}
