/*
 * Writes a Battery to the device and switches the configuration operation state, and each of these
 * returns the resulting ConfigurationState. GetConfigurationError reports the error code.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatteryConfig
{
    public interface IBatteryConfigurator
    {
        ConfigurationState ConfigurationState { get; }

        ConfigurationState WriteToDevice(Battery battery);

        ConfigurationState ChangeOperationState(BatteryConfigOperationState opState);

        BatControlBatteryConfig.ErrorCode GetConfigurationError();
    }
}
