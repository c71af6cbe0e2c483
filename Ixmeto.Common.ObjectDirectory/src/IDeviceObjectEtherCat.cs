namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Address of the object on that bus; null means none is set.
    /// </summary>
    public interface IDeviceObjectEtherCat
    {
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        uint? Address { get; set; }
        
    }
}
