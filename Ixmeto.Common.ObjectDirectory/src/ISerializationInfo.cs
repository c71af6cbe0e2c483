using System;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Version of the stored format, read back when the object is loaded.
    /// </summary>
    public interface ISerializationInfo
    {
        /// <summary>
        /// Gets or sets the serialization version.
        /// </summary>
        /// <value>
        /// The serialization version.
        /// </value>
        Version SerializationVersion { get; set; }
    }
}
