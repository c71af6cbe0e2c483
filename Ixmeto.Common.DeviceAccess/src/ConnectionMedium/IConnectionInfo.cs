namespace Ixmeto.Common.DeviceAccess.ConnectionMedium
{
    /// <summary>
    /// Description and state of one connection to a device.
    /// </summary>
    public interface IConnectionInfo
    {
        /// <summary>
        /// Has no setter, unlike the device fields, so the medium cannot be changed through this
        /// interface.
        /// </summary>
        EConnectionMedium ConnectionMedium { get; }

        string DeviceName { get; set; }

        ushort DeviceType { get; set; }

        string Description { get; set; }

        string ErrorMessage { get; set; }

        /// <summary>
        /// Has no setter; the implementation derives it.
        /// </summary>
        bool IsValid { get; }

        bool UnexpectedConnectionAbort { get; set; }

        bool EnableWatchdog { get; set; }

        string ConnectionMediumImageSource { get; }

        bool IsConnected { get; set; }

        int AnswerTimeout { get; set; }

        void Reset();

        IConnectionInfo GetCopy();

        bool IsEqual(IConnectionInfo connectionInfo);
    }
}
