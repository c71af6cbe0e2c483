/*
 * Exception for failed IParameterSetDirectory calls that carries a ParameterSetCommandResult;
 * every constructor without a result argument sets InternalError, and the serialization
 * constructor restores Result.
 */
using System;
using System.Runtime.Serialization;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Exception that shall be raised when calling one of the methods defined in <see cref="IParameterSetDirectory"/> fails.
/// </summary>
[Serializable]
public class ParameterSetException : Exception
{
    #region Constructor

    /// <summary>
    /// Without a result argument, Result is InternalError, the same default the message-only
    /// overloads pass on.
    /// </summary>
    public ParameterSetException()
    {
        Result = ParameterSetCommandResult.InternalError;
    }

    public ParameterSetException(string message)
      : this(message, ParameterSetCommandResult.InternalError)
    {
    }

    public ParameterSetException(string message, Exception innerException)
      : this(message, innerException, ParameterSetCommandResult.InternalError)
    {
    }

    public ParameterSetException(string message, ParameterSetCommandResult result)
      : base(message)
    {
        Result = result;
    }

    public ParameterSetException(string message, Exception innerException, ParameterSetCommandResult result)
      : base(message, innerException)
    {
        Result = result;
    }

    protected ParameterSetException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
        // SerializationInfo.GetValue throws SerializationException when no entry named Result
        // exists, so serialized data must contain it.
        Result = (ParameterSetCommandResult)info.GetValue("Result", typeof(ParameterSetCommandResult));
    }

    /// <summary>
    /// Gets the command result.
    /// </summary>
    public ParameterSetCommandResult Result { get; protected set; }
    #endregion
}
