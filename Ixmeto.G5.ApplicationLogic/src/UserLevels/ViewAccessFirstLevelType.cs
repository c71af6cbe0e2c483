/*
 * Numbers the first-level views from 1 to 21 with no zero member, so
 * default(ViewAccessFirstLevelType) matches no named view.
 */
namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Defines the first level views.
/// </summary>
public enum ViewAccessFirstLevelType
{
    /// <summary>
    /// Each value is explicit, so adding a member does not shift the numbers of the others.
    /// </summary>
    ConnectionManager = 1,
    Licensing = 2,
    IncidentHistory = 3,
    CrashRecorder = 4,
    ParameterSetConfig = 5,
    MultiDevice = 6,
    DeviceIdentification = 7,
    RestoreFactorySettings = 8,
    FirmwareUpdate = 9,
    Expert = 10,
    UserLevel = 11,
    ShowSettings = 12,
    Status = 13,
    G5Control = 14,
    FunctionGenerator = 15,
    Scope = 16,
    IOConfig = 17,
    Config = 18,
    LoadProtect = 19,
    BoardStatus = 20,
    Info = 21
}
