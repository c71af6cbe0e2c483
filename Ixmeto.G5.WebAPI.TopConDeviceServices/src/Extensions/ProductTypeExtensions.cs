using Ixmeto.Common.Logging;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices.Extensions
{
    /// <summary>
    /// Extension to make the ProductTypeEnumeration as string ready
    /// </summary>
    public static class ProductTypeExtensions
    {
        private static readonly ILogging Log = new LoggingProvider().GetLogger("DeviceInfo");
        /// <summary>
        /// Verbose string name for the product type to make it visually appealing
        /// </summary>
        public static string ToVerboseString(this ProductType type)
        {
            var returnValue = string.Empty;
            // Types with no case return an empty string and log an error instead of throwing, so
            // callers must handle an empty name.
            switch (type)
            {
                case ProductType.IND: returnValue = "G5.IND"; break;
                case ProductType.Performance: returnValue = "G5 Performance"; break;
                default:
                    Log.LogError($"ProductTypeExtensions: Unknown ProductType :{type}");
                    break;
            }
            return returnValue;
        }
    }
}
