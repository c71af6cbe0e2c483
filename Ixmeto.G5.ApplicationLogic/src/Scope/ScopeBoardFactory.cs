/*
 * Builds the board description for a scope-capable G5 device. GenerateBoard first picks a flash
 * checksum, a description and a default scope time resolution for the given device type, then
 * fills the board's grid, var, scope and parameter file settings. The file dialog filters use the
 * "Label (*.ext)|*.ext" pattern.
 */
using System;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Scope
{
    /// <summary>
    /// Factory class for creating a scope-capable board.
    /// </summary>
    public class ScopeBoardFactory : IScopeBoardFactory
    {
        /// <summary>
        /// These extensions feed both the suffix properties and the dialog filter strings below, so
        /// changing one changes both.
        /// </summary>
        private const string ScopeFileExtension = "g5scp";
        private const string GridFileExtension = "g5grf";
        private const string ParameterFileExtension = "g5par";
        private const string VarFileExtension = "var";

        /// <summary>
        /// Generating a scope-capable board with a predefined set of parameters for its configuration.
        /// </summary>
        /// <param name="deviceType">Device type (=Devices' default identifier)</param>
        /// <returns>Scope-capable board</returns>
        public IBoard GenerateBoard(G5DeviceType deviceType)
        {
            string flashChecksum;
            string description;
            double timeResolution;

            /* deviceType is non-exhaustive in current validator, suppression is needed.
             * see: https://github.com/dotnet/roslyn-analyzers/issues/6558
             */
#pragma warning disable 8524
            switch (deviceType)
#pragma warning restore 8524
            {
                case G5DeviceType.C200_01_ControllerBoard:
                    flashChecksum = "SW6147.0001";
                    description = "Controller Board";

                    // Set a fixed TimeResolution of 20.8 us
                    timeResolution = 0.0208;
                    break;
                // The converter's 0.0052 is a quarter of the controller's 0.0208, so it gets four
                // times finer default scope sampling.
                case G5DeviceType.C200_04_CONVERTER_BOARD:
                    flashChecksum = "SW6147.0004";
                    description = "Converter Board";

                    // 5.2us
                    timeResolution = 0.0052;
                    break;
                // Any other value throws ArgumentOutOfRangeException, including values that are
                // not defined in the enum, so each new scope-capable device type needs its own
                // case here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(deviceType));
            }

            // The doubled braces leave a literal "{0:D3}" in the name, so a later string.Format
            // with 7 would give "ScopeConfigurationfile007.g5scp".
            var scopeFirmwareConfigurationFileName =
                $@"ScopeConfigurationfile{{0:D3}}.{ScopeFileExtension}";

            // The chained assignment gives the load filter and the save filter the same text.
            string scopeConfigurationLoadFileFilter;
            var scopeFirmwareConfigurationFileFilter =
                scopeConfigurationLoadFileFilter =
                    $@"Scope Configuration File (*.{ScopeFileExtension})|*.{ScopeFileExtension}";

            var defaultParameterFileFactoryName = $@"G5_Parameterfile_FACTORY.{ParameterFileExtension}";
            var defaultParameterFilePublicName = $@"G5_Parameterfile_PUBLIC.{ParameterFileExtension}";
            var parameterFileFilter = $@"Parameterfile (*.{ParameterFileExtension})|*.{ParameterFileExtension}";

            // The enum value cast to int is the board id, and DeviceTypeName is passed twice. The
            // var file filter's first entry only matches files whose names start with the
            // checksum, such as "SW6147.0001*.var", and its second entry matches all files.
            var board = new Board((int)deviceType,
                deviceType.DeviceTypeName(),
                flashChecksum,
                deviceType.DeviceTypeName())
            {
                Description = description,
                GridfileRelatedData = {
                    GridFileFilter = $@"Gridfile (*.{GridFileExtension})|*.{GridFileExtension}",
                    GridFileSuffix = GridFileExtension
                },
                VarfileRelatedData = {
                    VarFileFilter = $@"{deviceType.DeviceTypeName()} Varfile ({flashChecksum}*.{VarFileExtension})|{flashChecksum}*.{VarFileExtension}|All files (*.*)|*.*"
                },
                ScopeRelatedData = {
                    ScopeFileSuffix = ScopeFileExtension,
                    ScopeDefaultTimeResolution = timeResolution,
                    ScopeDefaultConfigurationFileName = scopeFirmwareConfigurationFileName,
                    ScopeConfigurationLoadFileFilter = scopeConfigurationLoadFileFilter,
                    ScopeConfigurationSaveFileFilter = scopeFirmwareConfigurationFileFilter,
                    ScopeMaximalChannels = 8
                },
                ParameterfileRelatedData = {
                    DefaultFactoryParamFileName = defaultParameterFileFactoryName,
                    DefaultPublicParamFileName = defaultParameterFilePublicName,
                    ParameterFileFilter = parameterFileFilter
                }
            };

            return board;
        }
    }
}
