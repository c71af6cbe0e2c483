using Ixmeto.Common.DeviceControl.Models.Gridfile;

namespace Ixmeto.Common.DeviceControl.Extensions
{
    public static class EAccessTypeExtension
    {
        /// <summary>
        /// The access type as the parameter file writes it ("ro", "wo", "rw", "const"); the
        /// parameter file reader maps these back. Unknown gives an empty string.
        /// </summary>
        public static string ToShortString(this EAccessType accessType)
        {
            switch (accessType)
            {
            case EAccessType.ReadOnly:
                return "ro";
            case EAccessType.WriteOnly:
                return "wo";
            case EAccessType.ReadWrite:
                return "rw";
            case EAccessType.Const:
                return "const";
            default:
                return string.Empty;
            }
        }
    }
}
