namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Extra export data an object carries.
    /// </summary>
    public interface IDeviceObjectExtension
    {
        /// <summary>
        /// Gets or sets the export identifier.
        /// </summary>
        /// <value>
        /// The export identifier.
        /// </value>
        ushort ExportId { get; set; }
    }
}
