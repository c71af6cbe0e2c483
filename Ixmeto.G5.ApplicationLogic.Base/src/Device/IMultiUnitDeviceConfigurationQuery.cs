using Ixmeto.Common.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Unlike GetRolePreset, this reports the role in effect, which follows detection when
    /// detection is automatic.
    /// </summary>
    public interface IMultiUnitDeviceConfigurationQuery : IMultiUnitDeviceConfigurationBase
    {
        /*
         * Get the currently detected role.
         * ( = Preset-role if manual role detection is enabled or detected role if automatic role detection is enabled )
         */
        Role GetActualRole(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
