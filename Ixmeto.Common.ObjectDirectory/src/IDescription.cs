namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// Shared naming members for boards, groups, objects and headers.
    /// </summary>
    public interface IDescription
    {
        /// <summary>
        /// Gets or sets the name of the object entity.
        /// </summary>
        /// <value>The name of the object entity.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets a description of the object entity.
        /// </summary>
        /// <value>A description of the object entity.</value>
        string Description { get; set; }
    }
}
