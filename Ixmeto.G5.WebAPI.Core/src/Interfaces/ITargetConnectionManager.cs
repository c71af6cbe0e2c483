using System;

namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface ITargetConnectionManager
    {
        /// <summary>
        /// Raised when a TopCon connection is established.
        /// </summary>
        event EventHandler TopConDeviceConnected;
        /// <summary>
        /// Gets the Ip Address of the G5 target device for remote topcon access. Returns false if invalid parameter access occurs.
        /// </summary>
        /// <returns></returns>
        (bool, string) GetG5TargetIpAddress();
        /// <summary>
        /// Connects Hmi with G5 device with specified Ip address. Returns false if invalid parameter access occurs.
        /// </summary>
        /// <param name="targetIp"></param>
        /// <returns></returns>
        bool SetG5TargetIpAddress(string targetIp);

        /// <summary>
        /// Gets the IP Port Number of TopCon device for remote TopCon access.
        /// </summary>
        /// <returns></returns>
        (bool, int) GetG5TargetPortNumber();
        /// <summary>
        /// Sets the IP Port Number of TopCon device for remote TopCon access.
        /// </summary>
        /// <param name="targetPortNumber"></param>
        /// <returns></returns>
        bool SetG5TargetPortNumber(int targetPortNumber);

        /// <summary>
        /// Time-wise limited ping of target device.
        /// </summary>
        /// <returns></returns>
        bool IsConnectedToTopConDevice();

        /// <summary>
        /// Establishes connection via TopCon of de.ixmeto.G5.TopCon to real or simulator
        /// G5 TopCon device. Returns false if connection cannot be established.
        /// </summary>
        /// <returns></returns>
        bool ConnectToTopConDevice();

        /// <summary>
        /// Disconnects from G5 TopCon device, returns false if connection state cannot be set.
        /// </summary>
        /// <returns></returns>
        bool DisconnectFromTopConDevice();
    }
}
