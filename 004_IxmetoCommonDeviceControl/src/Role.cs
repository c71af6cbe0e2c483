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
        Slave
    }
}
