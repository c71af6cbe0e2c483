/*
 * A device object that also exposes its DeviceType and group index, and can check candidate values
 * given as objects or strings.
 */
namespace Ixmeto.Common.ObjectDirectory
{
    public interface IDeviceObjectItem : IDeviceObject, IDescription
    {
        ushort DeviceType { get; }
        ushort ObjectGroupIndex { get; }
        int ObjectItemIndex  { get; }

        bool ValidateValue(object value);

        bool ValidateValueString(string valueString);
    }
}
