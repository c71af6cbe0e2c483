using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Result codes the IO updater compares item results with.
    /// </summary>
    public static class Ed_IdCommResults
    {
        /// <summary>
        /// The controller does not know the item (parameter does not exist): the item is skipped.
        /// </summary>
        public const int CSubResultAccessDeniedKeyword = (int)CommResultT.ETalkResultParameterNotExist;
    }
}
