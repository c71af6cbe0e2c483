namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage
{
    using System;
    using Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings;
    using Ixmeto.G5.Resources.Resources;

    /// <summary>Contains an nominal voltage value for a nominal voltage preset object.</summary>
    public class AcGridNominalVoltageItemDto
    {
        public AcGridNominalVoltageItemDto(float nominalAcInputVoltage)
        {
            NominalAcInputVoltage = nominalAcInputVoltage;
        }

        /**
           <value>
           NominalAcInputVoltage as Float in [V]
           </value>
         */
        public float NominalAcInputVoltage { get; internal set; }
    }

    /// <summary>
    /// Maps AcGridVoltageStandard to and from display or key strings; an unmapped value throws
    /// instead of falling back.
    /// </summary>
    public static class AcGridVoltageStandardExtension
    {
        /// <summary>
        /// Converts an AC grid voltage standard to string or throws an exception of the type ArgumentOutOfRangeException
        /// </summary>
        /// <param name="acGridVoltageStandard">The AC grid voltage standard</param>
        /// <returns>A localized sting according to the given AC grid voltage standard</returns>
        /// <exception cref="ArgumentOutOfRangeException">A predefined AC grid voltage standard was passed that was not included in this method.</exception>
        public static string AcGridVoltageStandardToString(this AcGridVoltageStandard acGridVoltageStandard)
        {
            // Each newly added standard needs a case here, or it ends up in the throwing default.
            switch (acGridVoltageStandard)
            {
                case AcGridVoltageStandard.Predefined_1:
                    return StringResources.AcGridVoltageStandardPredefined1;

                case AcGridVoltageStandard.VDE_AR_N_4105:
                    return StringResources.AcGridSettingsNormVDEARN4105;

                case AcGridVoltageStandard.IEEE_1547_Category_1:
                    return StringResources.AcGridSettingsNormIEEE1547Category1;

                case AcGridVoltageStandard.IEEE_1547_Category_2:
                    return StringResources.AcGridSettingsNormIEEE1547Category2;

                case AcGridVoltageStandard.IEEE_1547_Category_3:
                    return StringResources.AcGridSettingsNormIEEE1547Category3;

                case AcGridVoltageStandard.UserDefined:
                    return StringResources.AcGridSettingsUserDefined;

                default:
                    throw new ArgumentOutOfRangeException(nameof(acGridVoltageStandard), acGridVoltageStandard, null);
            }
        }

        /// <summary>
        /// Converts an string to AC grid voltage standard or throws an exception of the type ArgumentOutOfRangeException
        /// </summary>
        /// <param name="tolerance">The AC grid voltage standard string</param>
        /// <returns>The AC grid voltage standard according to the given string</returns>
        /// <exception cref="ArgumentOutOfRangeException">A predefined AC grid voltage string was passed that was not included in this method.</exception>
        public static AcGridVoltageStandard StringToAcGridVoltageStandard(this string tolerance)
        {
            // Matching is exact and case-sensitive. These keys are not the localized names that
            // AcGridVoltageStandardToString returns, so the two methods don't round-trip.
            switch (tolerance)
            {
                case "+/-10%":
                    return AcGridVoltageStandard.Predefined_1;

                case "VDE_AR_N_4105":
                    return AcGridVoltageStandard.VDE_AR_N_4105;

                case "IEEE_1547_Category_1":
                    return AcGridVoltageStandard.IEEE_1547_Category_1;

                case "IEEE_1547_Category_2":
                    return AcGridVoltageStandard.IEEE_1547_Category_2;

                case "IEEE_1547_Category_3":
                    return AcGridVoltageStandard.IEEE_1547_Category_3;

                case "User Defined":
                    return AcGridVoltageStandard.UserDefined;

                default:
                    // A null input also reaches this default and throws.
                    throw new ArgumentOutOfRangeException(nameof(tolerance), tolerance, null);
            }
        }
    }

    /// <summary>Contains an acceptable voltage range or acceptable time range for an AcGridVoltagePreset object.</summary>
    public class AcGridVoltageToleranceItemDto
    {
        /// <summary>
        /// The parameter order is min, nominal, max, which differs from the order in which the
        /// properties are assigned; positional callers must follow the parameter list.
        /// </summary>
        public AcGridVoltageToleranceItemDto(AcGridVoltageStandard acGridVoltageStandard, float minimumAcInputVoltage, float nominalValue, float maximumAcInputVoltage, bool isSupported)
        {
            AcGridVoltageStandard = acGridVoltageStandard;
            IsSupported = isSupported;
            NominalValue = nominalValue;
            MinimumAcInputVoltage = minimumAcInputVoltage;
            MaximumAcInputVoltage = maximumAcInputVoltage;
        }

        /**
           <value>
           Chosen AC grid voltage for a standard or user defined
           </value>
         */
        public AcGridVoltageStandard AcGridVoltageStandard { get; }

        /// <value>Nominal AC input voltage in volts</value>
        public float NominalValue { get; }

        /// <value>Minimal AC input voltage in volts</value>
        public float MinimumAcInputVoltage { get; internal set; }

        /// <value>Maximum AC input voltage in volts</value>
        public float MaximumAcInputVoltage { get; internal set; }

        /// <value>Is this preset supported by the product</value>
        public bool IsSupported { get; }
    }
}
