using Ixmeto.Common.ObjectDirectory;

// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    public partial interface IDataExchange
    {
        /// <summary>Initializes the device object items.</summary>
        /// <returns></returns>
        bool InitObjectItems();

        /// <summary>Resets the device object items.</summary>
        void ResetObjectItems();


        /// <summary>Reads a device object item.</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="deviceObjectItem">The device object item to read the content value from.</param>
        /// <param name="value">The object to store the retrieved value.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        void ReadValue<T>(IDeviceObjectItem deviceObjectItem, ref T value, byte callerId = 0);

        /// <summary>Writes a device object item.</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="deviceObjectItem">The device object item to write the content value to.</param>
        /// <param name="value">The value to write.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        void WriteValue<T>(IDeviceObjectItem deviceObjectItem, T value, byte callerId = 0);

        /// <summary>Writes a device object item.</summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="deviceObjectItem">The device object item to write the content value to.</param>
        /// <param name="value">The value to write.</param>
        /// <param name="verifyWrite">
        /// flag if V/A ptl was used and if the write access should be verified (with an additional read operation).
        /// Please be aware that this might not work for 'write only' functions.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        void WriteValue<T>(IDeviceObjectItem deviceObjectItem, T value, bool verifyWrite, byte callerId = 0);


        /// <summary>
        /// Reads up to dataSize bytes from the given object item as raw data.
        /// </summary>
        byte[] ReadData(IDeviceObjectItem deviceObjectItem, uint dataSize, byte callerId = 0);

        /// <summary>
        /// Same as ReadData above, with an explicit timeout passed through for long transfers.
        /// </summary>
        byte[] ReadData(IDeviceObjectItem deviceObjectItem, uint dataSize, int timeout, byte callerId = 0);


        /// <summary>Writes a device object item.</summary>
        /// <param name="deviceObjectItem">The device object item to write the content value to.</param>
        /// <param name="data">The data to write.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool WriteData(IDeviceObjectItem deviceObjectItem, byte[] data, byte callerId = 0);

        /// <summary>
        /// Same as WriteData above, with an explicit timeout for large blocks.
        /// </summary>
        bool WriteData(IDeviceObjectItem deviceObjectItem, byte[] data, int timeout, byte callerId = 0);
    }
}
