/*
 * Declares a board on top of ICommonBoard that exposes its device type and a set of grouped
 * sub-interfaces. Scope control is split into information, commands, general, trigger and channel
 * settings, and each group is paired with a monitoring counterpart. Flash access, firmware
 * versions, operating time and crash recorder access complete the board. Consumers read these
 * properties and can subscribe to OnBoardChanged.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    using Ixmeto.Common.DeviceControl.Board;
    using Ixmeto.G5.DeviceControl;

    /// <summary>
    /// Takes no arguments, so a handler learns only that the board changed, not what changed.
    /// </summary>
    public delegate void BoardChangedDelegate();

    public interface IBoard : ICommonBoard
    {
        // board specific properties
        G5DeviceType G5DeviceType { get; }

        // specific scope functionality
        IScopeInformation ScopeInformation { get; }


        IScopeCommands ScopeCommands { get; }

        IScopeGeneralSettings ScopeGeneralSettings { get; }

        IScopeTriggerSettings ScopeTriggerSettings { get; }

        IScopeChannelSettings ScopeChannelSettings { get; }


        // scope monitoring access
        IScopeInformationMonitoring ScopeInformationMonitoring { get; }

        IScopeCommandsMonitoring ScopeCommandsMonitoring { get; }

        IScopeGeneralSettingsMonitoring ScopeGeneralSettingsMonitoring { get; }

        IScopeTriggerSettingsMonitoring ScopeTriggerSettingsMonitoring { get; }

        IScopeChannelSettingsMonitoring ScopeChannelSettingsMonitoring { get; }


        // board dependent available functionality
        ITopCon5FlashAccess FlashAccess { get; }


        // common functionality
        IFirmwareVersions FirmwareVersions { get; }


        IOperatingTime OperatingTime { get; }

        IOperatingTimeMonitoring OperatingTimeMonitoring { get; }

        ICrashRecorder CrashRecorder { get; }

        ICrashRecordEventLists CrashRecordEventLists { get; }


        // update dependent device specific objects
        event BoardChangedDelegate OnBoardChanged;

    }
}
