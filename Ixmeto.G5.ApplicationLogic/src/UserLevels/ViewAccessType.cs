/*
 * Numbers the individual views from 1 to 35 with no zero member, so a default value names no view;
 * the enum is marked Serializable, so stored values depend on these numbers.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Defines the views.
/// </summary>
[Serializable]
public enum ViewAccessType
{
    /// <summary>
    /// The numbering differs from ViewAccessFirstLevelType (for example, G5Control is 3 here and 14
    /// there), so a value cannot be cast between the two enums.
    /// </summary>
    ConnectionManager = 1,
    ScopeMain = 2,
    G5Control = 3,
    Config = 4,
    CrashRecorder = 5,
    DeviceIdentification = 6,
    FirmwareUpdate = 7,
    FirmwareUpdateSingleBoard = 8,
    FlashAccess = 9,
    IncidentHistory = 10,
    Licensing = 11,
    MultiDeviceConfig = 12,
    MultiDeviceNetwork = 13,
    ParameterSetConfig = 14,
    RestoreFactorySettings = 15,
    ShowSettings = 16,
    UserLevel = 17,
    BoardStatus = 18,
    FunctionGenerator = 19,
    IOConfig = 20,
    LoadProtect = 21,
    Status = 22,
    AdjustCTR5_TC5 = 23,
    AdjustCTR5_TC5_DCDC = 24,
    TestCTR_TC5_DCDC = 25,
    Parameter = 26,
    ManualControlAnalog = 27,
    ManualControlDigitalIO1 = 28,
    ManualControlDigitalIO2 = 29,
    ScopeDCDC = 30,
    About = 31,
    DeviceInfo = 32,
    IncidentList = 33,
    Manual = 34,
    SupportFileExport = 35
}
