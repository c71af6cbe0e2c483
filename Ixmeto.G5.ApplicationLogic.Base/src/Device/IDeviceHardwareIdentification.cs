namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The hardware identification of a device: low-voltage hardware and the user-defined device name.
    /// </summary>
    public interface IDeviceHardwareIdentification
    {
        bool IsHardwareLowVoltage(byte callerId = 0);
        string GetUserDefinedDeviceName(byte callerId = 0);
        bool SetUserDefinedDeviceName(string deviceName, byte callerId = 0);
    }
}
