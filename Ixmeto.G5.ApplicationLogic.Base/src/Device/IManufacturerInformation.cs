namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Read-only identification strings; the examples in the comments show their format only.
    /// </summary>
    public interface IManufacturerInformation
    {
        /*
         * Returns the manufacturer device name like "OEM LV4000/50"
         */
        string GetManufacturerDeviceName(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Returns the hardware version like "2.00.00"
         */
        string GetManufacturerHardwareVersion(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Returns the software version like "1.98.13"
         */
        string GetManufacturerSoftwareVersion(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
