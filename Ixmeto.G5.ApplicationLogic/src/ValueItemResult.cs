using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Meanings of the <see cref="CommResultT"/> results of a value item access (<c>ValueItemException.Result</c>)
    /// that the application logic handles; each has the number of the device result it stands for.
    /// </summary>
    public enum ValueItemResult
    {
        /// <summary>The device has no function behind the requested item (unsupported id).</summary>
        FunctionNotImplemented = CommResultT.ETalkResultUnsupportedId,

        /// <summary>The request needs an active parameter set and none is active.</summary>
        NoActiveParameterSet = CommResultT.ETalkResultApplicationSpecificProblem,
    }
}
