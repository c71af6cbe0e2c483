namespace Ixmeto.Common.DeviceControl.ValueItems
{
    /// <summary>
    /// Values shared by the value items of the device control.
    /// </summary>
    public static class ValueItemFactory
    {
        /// <summary>
        /// The state of a switch that a device object holds as a number: 0 disabled, 1 enabled.
        /// </summary>
        public enum EnableState : ushort
        {
            Disable = 0,
            Enable = 1
        }
    }
}
