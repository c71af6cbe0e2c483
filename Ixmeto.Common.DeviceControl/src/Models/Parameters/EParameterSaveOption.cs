/*
 * Save modes for parameter files; Both follows Factory and so equals 3.
 */
namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
    [System.Serializable()]
    public enum EParameterSaveOption
    {
        Normal = 0,
        Public = 1,
        Factory = 2,
        Both
    }
}
