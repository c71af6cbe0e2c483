/*
 * Exception that carries a LicensingResult code alongside its message; each constructor that takes
 * no result sets it to NoValidLicense.
 */
using System.Runtime.Serialization;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

[Serializable]
public class LicensingException : Exception
{
    public LicensingException()
    {
        Result = LicensingResult.NoValidLicense;
    }

    public LicensingException(string message) : this(message, LicensingResult.NoValidLicense)
    {
    }

    public LicensingException(string message, Exception innerException) : this(message, innerException, LicensingResult.NoValidLicense)
    {
    }

    /// <summary>
    /// Licensing throws through this constructor with the error code it reads from the device after
    /// a failed activation, transfer or request-code read.
    /// </summary>
    public LicensingException(string message, LicensingResult result) : base(message)
    {
        Result = result;
    }

    public LicensingException(string message, Exception innerException, LicensingResult result) : base(message, innerException)
    {
        Result = result;
    }

    protected LicensingException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        Result = (LicensingResult) info.GetValue(nameof(Result), typeof(LicensingResult));
    }

    public LicensingResult Result { get; protected set; }
}
