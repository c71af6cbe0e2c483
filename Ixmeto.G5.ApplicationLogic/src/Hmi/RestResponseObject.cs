namespace Ixmeto.G5.ApplicationLogic.Hmi
{
    using System.ComponentModel;

    /// <summary>
    /// This class is to get the result from the rest-access
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [DisplayName("Response")]
    [Description("Container to transport the requested ressource.")]
    public class RestResponseObject<T>
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="result">the result value</param>
        public RestResponseObject(T result)
        {
            // With no parameterless constructor, Json.NET binds this constructor by matching the
            // parameter name "result" to the JSON property.
            Result = result;
        }

        /// <summary>
        /// value to transmit
        /// </summary>
        [Description("Resulting value")]
        public T Result { set; get; }
    }
}
