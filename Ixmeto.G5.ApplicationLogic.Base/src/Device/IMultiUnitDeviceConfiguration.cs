using Ixmeto.Common.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Writable side of the multi-unit settings; the getters come from the base interface. The
    /// enable and disable names say manual while their comments speak of automatic detection, so
    /// check which mode each call selects before using it.
    /// </summary>
    public interface IMultiUnitDeviceConfiguration : IMultiUnitDeviceConfigurationBase
    {
        /*
         * Enable automatic role detection
         * (master detection and when master detected -> all other -> slaves)
         */
        bool EnableManualRoleDetection(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Disable automatic role detection
         */
        bool DisableManualRoleDetection(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Preset a specific role
         */
        bool SetRolePreset(Role role, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set a position for parallel matrix access
         */
        bool SetMatrixParallelPosition(ushort position, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set a position for serial matrix access
         */
        bool SetMatrixSerialPosition(ushort position, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set the timeout for the slave discovery. Only master device!
         */
        bool SetSlaveDiscoveryTimeout(ushort timeout, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
