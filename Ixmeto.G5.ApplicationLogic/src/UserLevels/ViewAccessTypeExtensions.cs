/*
 * Maps each fine-grained view access type to a localized caption from the shared string resources.
 * ViewAccessItem reads it through CaptionViewAccess, so the lookup runs again on every read of
 * that property. Many cases reuse the same resources as ViewAccessFirstLevelExtensions, so a
 * second-level entry and its first-level group can show identical text.
 */
namespace Ixmeto.G5.ApplicationLogic.UserLevels
{
    public static class ViewAccessTypeExtensions
    {
        /// <summary>
        /// Extension method to get the resource string for a ViewAccessType.
        /// </summary>
        /// <param name="viewAccessType">The access type to get the resource string for.</param>
        /// <returns>The internationalized string of the access type.</returns>
        public static string ToResourceString(this ViewAccessType viewAccessType)
        {
            // Each case returns directly. Values without a case reach the default branch at the
            // end instead of throwing.
            switch (viewAccessType)
            {
                case ViewAccessType.ConnectionManager:
                    return Resources.Resources.StringResources.ConnectionManager;

                // The main scope and the DC/DC scope have separate captions, so the two scope
                // views stay distinguishable in the list.
                case ViewAccessType.ScopeMain:
                    return Resources.Resources.StringResources.MainScopeName;

                case ViewAccessType.G5Control:
                    return Resources.Resources.StringResources.ControlViewControl;

                case ViewAccessType.Config:
                    return Resources.Resources.StringResources.Configuration;

                case ViewAccessType.CrashRecorder:
                    return Resources.Resources.StringResources.CrashRecorder;

                case ViewAccessType.DeviceIdentification:
                    return Resources.Resources.StringResources.DeviceIdentification;

                case ViewAccessType.FirmwareUpdate:
                    return Resources.Resources.StringResources.FirmwareUpdate;

                // This caption is kept distinct from the general FirmwareUpdate caption, so the
                // single-board variant can be granted separately and still be told apart.
                case ViewAccessType.FirmwareUpdateSingleBoard:
                    return Resources.Resources.StringResources.FirmwareUpdateSingleBoard;

                // FlashAccess is shown under the factory firmware update title, so its caption
                // does not follow the enum member's name.
                case ViewAccessType.FlashAccess:
                    return Resources.Resources.StringResources.FactoryFirmwareUpdateTitle;

                case ViewAccessType.IncidentHistory:
                    return Resources.Resources.StringResources.ErrorHistoryTitle;

                case ViewAccessType.Licensing:
                    return Resources.Resources.StringResources.Licensing_Caption;

                // Multi-device access is split here into configuration and network entries, each
                // with its own caption.
                case ViewAccessType.MultiDeviceConfig:
                    return Resources.Resources.StringResources.DeviceConfigUnitConfiguration;

                case ViewAccessType.MultiDeviceNetwork:
                    return Resources.Resources.StringResources.DeviceConfigUnitNetwork;

                case ViewAccessType.ParameterSetConfig:
                    return Resources.Resources.StringResources.ParameterSetConfiguration;

                case ViewAccessType.RestoreFactorySettings:
                    return Resources.Resources.StringResources.RestoreFactorySettingsTitle;

                case ViewAccessType.ShowSettings:
                    return Resources.Resources.StringResources.ShowSettings;

                case ViewAccessType.UserLevel:
                    return Resources.Resources.StringResources.UserLevel;

                case ViewAccessType.BoardStatus:
                    return Resources.Resources.StringResources.DockPaneBoardStatePage;

                case ViewAccessType.FunctionGenerator:
                    return Resources.Resources.StringResources.DockPaneFunctionGeneratorPage;

                case ViewAccessType.IOConfig:
                    return Resources.Resources.StringResources.DockPaneInputOutputConfigurationPage;

                case ViewAccessType.LoadProtect:
                    return Resources.Resources.StringResources.ProtectHeader;

                case ViewAccessType.Status:
                    return Resources.Resources.StringResources.DockPaneStatusPage;

                // The three adjust and test entries use separate resources, including a
                // DCDC-specific adjust caption, so each one can be listed on its own.
                case ViewAccessType.AdjustCTR5_TC5:
                    return Resources.Resources.StringResources.DockPaneAdjustCTR_TC5;

                case ViewAccessType.AdjustCTR5_TC5_DCDC:
                    return Resources.Resources.StringResources.DockPaneAdjustCTR_TC5DCDC;

                case ViewAccessType.TestCTR_TC5_DCDC:
                    return Resources.Resources.StringResources.DockPaneTestDcDcPage;

                case ViewAccessType.Parameter:
                    return Resources.Resources.StringResources.DockPaneParameterPage;

                case ViewAccessType.ManualControlAnalog:
                    return Resources.Resources.StringResources.DockPaneManualCtrlAnalogIO;

                // The two digital I/O manual-control entries map to numbered resources 1 and 2,
                // one caption per entry.
                case ViewAccessType.ManualControlDigitalIO1:
                    return Resources.Resources.StringResources.DockPaneManualCtrlDigital_IO_1;

                case ViewAccessType.ManualControlDigitalIO2:
                    return Resources.Resources.StringResources.DockPaneManualCtrlDigital_IO_2;

                case ViewAccessType.ScopeDCDC:
                    return Resources.Resources.StringResources.DcDcScopeName;

                case ViewAccessType.About:
                    return Resources.Resources.StringResources.About;

                case ViewAccessType.DeviceInfo:
                    return Resources.Resources.StringResources.DeviceInfo;

                case ViewAccessType.IncidentList:
                    return Resources.Resources.StringResources.IncidentList;

                case ViewAccessType.Manual:
                    return Resources.Resources.StringResources.Manual;

                case ViewAccessType.SupportFileExport:
                    return Resources.Resources.StringResources.SupportFileExportTitle;

                // Any unmapped value, including a member added to the enum later, falls back to
                // the enum identifier text rather than a localized caption.
                default:
                    return viewAccessType.ToString();
            }
        }
    }
}
