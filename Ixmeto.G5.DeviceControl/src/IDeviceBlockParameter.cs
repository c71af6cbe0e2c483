/*
 * Describes a device parameter whose value is a raw byte block with a settable size.
 */
namespace Ixmeto.G5.DeviceControl
{
    public interface IDeviceBlockParameter : IDeviceParameter<byte[]>
    {
        uint BlockSize { get; set; }
    }
}
