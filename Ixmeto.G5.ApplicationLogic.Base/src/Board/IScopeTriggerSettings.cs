/*
 * Configures the scope trigger. The settings are a source address, a signed delay, the
 * ScopeDataType of the watched value, a ScopeTriggerMode and a level. A separate system trigger
 * can be enabled, disabled and queried.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeTriggerSettings
    {
        uint GetTriggerAddress(byte callerId = 0);


        bool SetTriggerAddress(uint address, byte callerId = 0);


        int GetTriggerDelay(byte callerId = 0);


        bool SetTriggerDelay(int delay, byte callerId = 0);


        ScopeDataType GetTriggerDataType(byte callerId = 0);


        bool SetTriggerDataType(ScopeDataType dataType, byte callerId = 0);


        ScopeTriggerMode GetTriggerMode(byte callerId = 0);


        bool SetTriggerMode(ScopeTriggerMode triggerMode, byte callerId = 0);

        /// <summary>
        /// Level getters and setters each come in uint, int and float forms. For the getters,
        /// overload resolution follows the type of the out variable, just as with GetTriggerValue.
        /// </summary>
        bool GetTriggerLevel(out uint level, byte callerId = 0);


        bool GetTriggerLevel(out int level, byte callerId = 0);


        bool GetTriggerLevel(out float level, byte callerId = 0);

        bool SetTriggerLevel(uint level, byte callerId = 0);


        bool SetTriggerLevel(int level, byte callerId = 0);


        bool SetTriggerLevel(float level, byte callerId = 0);


        bool EnableSystemTrigger(byte callerId = 0);


        bool DisableSystemTrigger(byte callerId = 0);


        bool IsSystemTriggerEnabled(byte callerId = 0);

    }
}
