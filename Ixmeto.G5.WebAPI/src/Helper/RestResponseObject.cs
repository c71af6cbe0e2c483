using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Helper
{
    /// <summary>
    /// Contant to transport the requested ressource.
    /// </summary>
    [DisplayName("Response")]
    [Description("Container to transport the requested ressource.")]
    public class RestResponseObject<T>
    {
        /// <summary>
        /// Wraps any result type so every response shares one outer shape with a single Result
        /// property.
        /// </summary>
        public RestResponseObject(T result)
        {
            Result = result;
        }

        /// <summary>
        /// Resulting value
        /// </summary>
        [Description("Resulting value")]
        public T Result { get; set; }
    }
}
