using System;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Header describing the whole directory with its version and creation time.
    /// </summary>
    public interface IDeviceObjectDirectoryHeader : IDescription
    {
        /// <summary>
        /// Gets or sets the version of the database.
        /// </summary>
        /// <value>
        /// The version of the database.
        /// </value>
        Version Version { get; set; }

        /// <summary>
        /// Gets or sets the time stamp.
        /// </summary>
        /// <value>
        /// The time stamp.
        /// </value>
        ITimeStamp TimeStamp { get; set; }
    }
}
