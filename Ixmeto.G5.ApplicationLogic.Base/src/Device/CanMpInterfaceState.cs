/*
 * States of the CAN interface, numbered 0 to 6, running from not initialised through the
 * configuration steps to Stopped and Running.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum CanMpInterfaceState
    {
        NotInitialized = 0,
        ConfigurationNotInitialized = 1,
        ConfigurationInit = 2,
        ConfigurationConfiguring = 3,
        ConfigurationConfigured = 4,
        Stopped = 5,
        Running = 6,
    }
}
