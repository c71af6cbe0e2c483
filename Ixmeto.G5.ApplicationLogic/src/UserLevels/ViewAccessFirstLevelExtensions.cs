/*
 * Maps each first-level view access type to a localized caption from the shared string resources.
 * ViewAccessItem reads it through CaptionViewAccessFirstLevel, so the lookup runs again on every
 * read of that property. Several resource names differ from the enum names, and some captions are
 * shared with ViewAccessTypeExtensions, so the same text can appear at both access levels.
 */
namespace Ixmeto.G5.ApplicationLogic.UserLevels
{
    public static class ViewAccessFirstLevelExtensions
    {
        /// <summary>
        /// Extension method to get the resource string for a ViewAccessFirstLevelType.
        /// </summary>
        /// <param name="viewAccessFirstLevelType">The first level access type to get the resource for.</param>
        /// <returns>The internationalized string of the first level access type.</returns>
        public static string ToResourceString(this ViewAccessFirstLevelType viewAccessFirstLevelType)
        {
            // Each case returns directly, so the switch needs no break statements. The order of
            // the cases has no effect on the result.
            switch (viewAccessFirstLevelType)
            {
                case ViewAccessFirstLevelType.ConnectionManager:
                    return Resources.Resources.StringResources.ConnectionManager;

                case ViewAccessFirstLevelType.Licensing:
                    return Resources.Resources.StringResources.Licensing_Caption;

                // The caption comes from the error-history title, so the displayed text need not
                // match the enum member's name.
                case ViewAccessFirstLevelType.IncidentHistory:
                    return Resources.Resources.StringResources.ErrorHistoryTitle;

                case ViewAccessFirstLevelType.CrashRecorder:
                    return Resources.Resources.StringResources.CrashRecorder;

                case ViewAccessFirstLevelType.ParameterSetConfig:
                    return Resources.Resources.StringResources.ParameterSetConfiguration;

                // A single first-level MultiDevice entry here covers what ViewAccessTypeExtensions
                // splits into separate config and network captions.
                case ViewAccessFirstLevelType.MultiDevice:
                    return Resources.Resources.StringResources.MultiDevice;

                case ViewAccessFirstLevelType.DeviceIdentification:
                    return Resources.Resources.StringResources.DeviceIdentification;

                case ViewAccessFirstLevelType.RestoreFactorySettings:
                    return Resources.Resources.StringResources.RestoreFactorySettingsTitle;

                case ViewAccessFirstLevelType.FirmwareUpdate:
                    return Resources.Resources.StringResources.FirmwareUpdate;

                case ViewAccessFirstLevelType.Expert:
                    return Resources.Resources.StringResources.ExpertSettings;

                case ViewAccessFirstLevelType.UserLevel:
                    return Resources.Resources.StringResources.UserLevel;

                case ViewAccessFirstLevelType.ShowSettings:
                    return Resources.Resources.StringResources.ShowSettings;

                case ViewAccessFirstLevelType.Status:
                    return Resources.Resources.StringResources.DockPaneStatusPage;

                // This shares ControlViewControl with ViewAccessType.G5Control. Changing that
                // resource renames both entries at once.
                case ViewAccessFirstLevelType.G5Control:
                    return Resources.Resources.StringResources.ControlViewControl;

                case ViewAccessFirstLevelType.FunctionGenerator:
                    return Resources.Resources.StringResources.DockPaneFunctionGeneratorPage;

                case ViewAccessFirstLevelType.Scope:
                    return Resources.Resources.StringResources.Scope;

                case ViewAccessFirstLevelType.IOConfig:
                    return Resources.Resources.StringResources.DockPaneInputOutputConfigurationPage;

                case ViewAccessFirstLevelType.Config:
                    return Resources.Resources.StringResources.Configuration;

                // The caption comes from the protect header resource rather than a resource named
                // after LoadProtect.
                case ViewAccessFirstLevelType.LoadProtect:
                    return Resources.Resources.StringResources.ProtectHeader;

                case ViewAccessFirstLevelType.BoardStatus:
                    return Resources.Resources.StringResources.DockPaneBoardStatePage;

                case ViewAccessFirstLevelType.Info:
                    return Resources.Resources.StringResources.Info;

                // Any value without a case, including a member added to the enum later, falls back
                // to the enum identifier text rather than a localized caption.
                default:
                    return viewAccessFirstLevelType.ToString();
            }
        }
    }
}
