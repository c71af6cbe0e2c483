using System;
using System.Runtime.Serialization;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Defines the <see cref="G5ApiException" />
    /// Implements the <see cref="Exception" />
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    public class G5ApiException : Exception
    {
        /// <summary>
        /// Gets the reason.
        /// </summary>
        /// <value>The reason.</value>
        public G5ApiResult Reason { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="G5ApiException"/> class.
        /// </summary>
        public G5ApiException()
        {
            // The parameterless constructor also defaults to InternalError, so Reason is never
            // left unset.
            Reason = G5ApiResult.InternalError;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="G5ApiException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public G5ApiException(string message) : this(message, G5ApiResult.InternalError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="G5ApiException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public G5ApiException(string message, Exception innerException) : this(message, innerException, G5ApiResult.InternalError)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="G5ApiException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="reason">The reason.</param>
        public G5ApiException(string message, G5ApiResult reason) : base(message)
        {
            // All message-only constructors chain here or to the overload below, so Reason is
            // always assigned.
            Reason = reason;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="G5ApiException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="reason">The reason.</param>
        public G5ApiException(string message, Exception innerException, G5ApiResult reason) : base(message, innerException)
        {
            // Keeps the original exception as inner while giving it a typed reason code.
            Reason = reason;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="G5ApiException"/> class.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public G5ApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // The key "Reason" must match the one written in GetObjectData, or deserialization
            // throws.
            Reason = (G5ApiResult)info.GetValue("Reason", typeof(G5ApiResult));
        }

        /// <summary>
        /// Stores the reason together with the exception data.
        /// </summary>
        /// <param name="info">The information.</param>
        /// <param name="context">The context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data has to be written first. The reason is added under the same key the
            // deserializing constructor reads.
            base.GetObjectData(info, context);
            info.AddValue("Reason", Reason);
        }
    }
}
