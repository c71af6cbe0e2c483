/*
 * Holds scope acquisition and trigger settings as plain properties. The parameterless constructor
 * uses fixed defaults (4096 samples, zero time resolution, no board), while the board constructor
 * takes the sample count and default time resolution from the board's scope data. Both start with
 * the trigger variable marked not available and a trigger id of -1. ResetTriggerProperties returns
 * the trigger fields to that empty state, and ValidateTriggerData reports problems as warning text
 * rather than throwing.
 */
using System;
using Ch.Ixmeto.Common.Extensions;
using Ch.Ixmeto.Common.Utilities;
using System.Text;
using Ixmeto.Common.DeviceControl.Resources;
using Ixmeto.Common.DeviceControl.Models.Boards;

namespace Ixmeto.Common.DeviceControl.Models.Scope.Configuration
{
    public class ScopeSettings : IConfigurationData, ICloneable
    {
        /// <summary>
        /// Sample count used when no board supplies one.
        /// </summary>
        internal const int MaxOfflineSamplePoints = 4096;
        public ScopeSettings()
        {
            DefaultTimeResolution = 0;

            NumberOfSamplingPoints = MaxOfflineSamplePoints;
            TriggerVarAddress = 0;
            TriggerAddressOffset = 0;
            TriggerVarName = Translator.NotAvailable;
            TriggerVarVersion = string.Empty; ;
            TriggerDataType = string.Empty;
            TimeResolutionUnit = TimeUnitType.Millisecond;
            // Derived from DefaultTimeResolution, which is zero here, in milliseconds.
            TimeResolution = (float)DefaultTimeResolution;
            AutoUpload = true;
            AutoRestart = false;
            AutoRestartEdgeTriggered = false;
            HideReferenceWhenChannelsHidden = false;
            ResetZoomLevel = false;
            TimeStampOfFirstSample = string.Empty;
            SystemTriggerEnable = false;
            TriggerScopeVariableId = -1;
            TriggerScopeVariableUnit = string.Empty;
        }

        /// <summary>
        /// board must not be null; its scope data supplies the sample count and the default time
        /// resolution.
        /// </summary>
        public ScopeSettings(IBoard board)
        {
            Board = board;
            // Kept so the default time resolution stays available internally after TimeResolution
            // is changed.
            DefaultTimeResolution = board.ScopeRelatedData.ScopeDefaultTimeResolution;

            NumberOfSamplingPoints = board.ScopeRelatedData.ScopeDefaultNumberOfSamples;
            TriggerVarAddress = 0;
            TriggerAddressOffset = 0;
            TriggerVarName = Translator.NotAvailable;
            TriggerVarVersion = string.Empty; ;
            TriggerDataType = string.Empty;
            TimeResolutionUnit = TimeUnitType.Millisecond;
            TimeResolution = (float)DefaultTimeResolution;
            AutoUpload = true;
            AutoRestart = false;
            AutoRestartEdgeTriggered = false;
            HideReferenceWhenChannelsHidden = false;
            ResetZoomLevel = false;
            TimeStampOfFirstSample = string.Empty;
            SystemTriggerEnable = false;
            TriggerScopeVariableId = -1;
            TriggerScopeVariableUnit = string.Empty;
        }

        public int TriggerScopeVariableId { get; set; }

        public string TriggerScopeVariableUnit { get; set; }

        public string TimeStampOfFirstSample { get; set; }

        public bool SystemTriggerEnable { get; set; }

        internal double DefaultTimeResolution { get; private set; }

        public int NumberOfSamplingPoints { get; set; }
        public float TimeResolution { get; set; }
        public TimeUnitType TimeResolutionUnit { get; set; }
        public string TriggerDataType { get; set; }
        public float TriggerDelay { get; set; }
        public float TriggerLevel { get; set; }
        public TriggerModeType TriggerMode { get; set; }
        public string TriggerPhysRef { get; set; }
        public uint TriggerVarAddress { get; set; }
        public uint TriggerAddressOffset { get; set; }
        public string TriggerVarName { get; set; }
        public string TriggerVarVersion { get; set; }
        public bool AutoUpload { get; set; }
        public bool AutoRestart { get; set; }
        public bool AutoRestartEdgeTriggered { get; set; }
        public bool HideReferenceWhenChannelsHidden { get; set; }
        public bool ResetZoomLevel { get; set; }
        public IBoard Board { get; }

        /// <summary>
        /// Clears the trigger back to Immediately, a mode that ValidateTriggerData skips;
        /// SystemTriggerEnable and TriggerScopeVariableUnit are not touched.
        /// </summary>
        public void ResetTriggerProperties()
        {
            TriggerMode = TriggerModeType.Immediately;
            TriggerDataType = string.Empty;
            TriggerDelay = 0;
            TriggerLevel = 0;
            TriggerPhysRef = string.Empty;
            TriggerVarAddress = 0;
            TriggerAddressOffset = 0;
            TriggerVarName = Translator.NotAvailable;
            TriggerVarVersion = string.Empty;
            TriggerScopeVariableId = -1;
        }

        /// <summary>
        /// warning stays empty when the mode is Immediately or None or when every check passes;
        /// otherwise it holds one line per failed check.
        /// </summary>
        public void ValidateTriggerData(out string warning)
        {
            warning = string.Empty;
            if (TriggerMode == TriggerModeType.Immediately || TriggerMode == TriggerModeType.None)
            {
                return;
            }
            var sb = new StringBuilder();
            var errors = 0;
            // Contains is used, so any name that includes the not-available marker fails, not only
            // an exact match.
            if (string.IsNullOrEmpty(TriggerVarName) || TriggerVarName.Contains(Translator.NotAvailable))
            {
                ++errors;
                sb.AppendLine($"False trigger var name: {TriggerVarName} ");
            }

            // The data type must be non-empty and must not read as an integer: if ParseToInt32,
            // given -1000, yields any other value, the type counts as unknown; only a result of
            // exactly -1000 passes.
            var dataTypeErrors = 0;
            if (string.IsNullOrEmpty(TriggerDataType))
            {
                ++dataTypeErrors;
            }
            else if (TriggerDataType.ParseToInt32(-1000) != -1000)
            {
                ++dataTypeErrors;
            }
            ;
            if (dataTypeErrors > 0)
            {
                ++errors;
                sb.AppendLine($"Unknown trigger data type: {TriggerDataType} for trigger signal: {TriggerVarName} ");
            }

            // The address is unsigned, so only zero fails this check.
            if (TriggerVarAddress <= 0)
            {
                ++errors;
                sb.AppendLine($"Invalid address: {TriggerVarAddress}  for trigger signal: {TriggerVarName}");
            }
            if (TriggerAddressOffset < 0)
            {
                ++errors;
                sb.AppendLine($"Invalid address offset: {TriggerAddressOffset}  for trigger signal: {TriggerVarName}");
            }
            if (errors > 0)
            {
                warning = sb.ToString();
            }
            return;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: strings and values are copied, and the clone
        /// shares the same Board reference.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
