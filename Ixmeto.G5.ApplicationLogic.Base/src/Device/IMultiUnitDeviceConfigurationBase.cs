using Ixmeto.Common.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Read-only settings shared by the configuration and the query interfaces. A matrix position
    /// of 0 disables that matrix direction.
    /// </summary>
    public interface IMultiUnitDeviceConfigurationBase
    {
        /*
         * Manual role detection enabled (No automatic role detection) = out of factory settings default
         */
        bool IsManualRoleDetectionEnabled(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured role
         */
        Role GetRolePreset(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured parallel matrix position. Position 0 = disabled
         */
        ushort GetMatrixParallelPosition(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured serial matrix position. Position 0 = disabled
         */
        ushort GetMatrixSerialPosition(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the currently configured slave discovery timeout
         */
        ushort GetSlaveDiscoveryTimeout(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
