namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Extra data an object carries for the active interface.
    /// </summary>
    public interface IDeviceObjectActiveInterface
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is required.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is required; otherwise, <c>false</c>.
        /// </value>
        bool Required { get; set; }
       
    }
}
