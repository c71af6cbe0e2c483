namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// The role in a multi device environment.
    /// </summary>
    [System.Serializable]
    public enum Role
    {
        /// <summary>
        /// The master.
        /// </summary>
        Master,

        /// <summary>
        /// The slave.
        /// </summary>
        Slave,

        /// <summary>
        /// The role is detected automatically (a role preset of the device).
        /// </summary>
        AutoDetection,

        /// <summary>
        /// The role of a board that controls the device (every board of the application logic).
        /// </summary>
        ControlBoard,

        /// <summary>
        /// Not yet known.
        /// </summary>
        Undefined = -1
    }
}
