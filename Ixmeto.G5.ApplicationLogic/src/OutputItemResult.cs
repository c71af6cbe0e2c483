using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// The <see cref="CommResultT"/> results of output item accesses that the application logic tells apart.
    /// </summary>
    public static class OutputItemResult
    {
        /// <summary>The device refused the parameter value as invalid.</summary>
        public const CommResultT InvalidParameterValue = CommResultT.ETalkResultInvalidData;
    }
}
