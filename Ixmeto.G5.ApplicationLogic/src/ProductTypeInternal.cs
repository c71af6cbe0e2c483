namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// The both products: industrial and performance.
    /// </summary>
    public enum ProductTypeInternal
    {
        /// <summary>
        /// Product type "ind".
        /// </summary>
        Industrial,

        /// <summary>
        /// Product type "per".
        /// </summary>
        Performance
    }
}
