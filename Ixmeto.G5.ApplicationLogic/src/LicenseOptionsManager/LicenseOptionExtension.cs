/*
 * Turns a LicenseOption value into a display text taken from StringResources: ToShortString gives
 * an abbreviation and ToDetailString a longer name. Both methods run the same two steps: a value
 * that is not a declared member of the enum returns OptionUndefined, and a declared member goes
 * through a switch to its own resource key. A declared member with no case in a switch returns
 * OptionNotAvailable. Adding an enum member therefore needs a case in both switches.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager
{
    /// <summary>
    /// Holds no state, so both methods can be called from any caller on any value without setup.
    /// </summary>
    public static class LicenseOptionExtension
    {
        /// <summary>
        /// Converts the LicenseOption value to a short string.
        /// </summary>
        /// <returns>String representation</returns>
        public static string ToShortString(this LicenseOption optNr)
        {
            // IsEnumDefined only accepts values that match a named member, so a number cast to
            // LicenseOption that matches no member stops here with OptionUndefined and never
            // reaches the switch.
            if (!typeof(LicenseOption).IsEnumDefined(optNr))
            {
                return StringResources.OptionUndefined;
            }

            // Each case returns at once, so the first match decides the text and no case falls
            // through to the next.
            switch (optNr)
            {
                case LicenseOption.Q1:
                    return StringResources.OptionQ1Short;
                case LicenseOption.Q4:
                    return StringResources.OptionQ4Short;
                case LicenseOption.QPlus:
                    return StringResources.OptionQPlusShort;
                case LicenseOption.MasterMode:
                    return StringResources.OptionMasterModeShort;
                case LicenseOption.Tfe:
                    return StringResources.OptionTFEShort;
                case LicenseOption.Aap:
                    return StringResources.OptionAAPShort;
                case LicenseOption.SasControl:
                    return StringResources.OptionSasControlShort;
                case LicenseOption.BatSim:
                    return StringResources.OptionBatSimShort;
                case LicenseOption.BatControl:
                    return StringResources.OptionBatControlShort;
                case LicenseOption.CapSim:
                    return StringResources.OptionCapSimShort;
                case LicenseOption.BaseLicense:
                    return StringResources.OptionBaseLicenseShort;
                // The EtherCat keys have no "Option" prefix, unlike most other keys, so look for
                // them under their own names when you edit the resources.
                case LicenseOption.EtherCat:
                    return StringResources.EtherCatShort;
                // Sweep's short text comes from SweepUpperCase, and its detail text in
                // ToDetailString comes from SweepForTFE, not from an OptionSweep pair.
                case LicenseOption.Sweep:
                    return StringResources.SweepUpperCase;
                case LicenseOption.Scpi:
                    return StringResources.OptionSCPIShort;
                case LicenseOption.Evse:
                    return StringResources.OptionEVSEShort;
                case LicenseOption.BaseLicenseLight:
                    return StringResources.OptionBaseLicenseLightShort;
                case LicenseOption.BatControlRt:
                    return StringResources.OptionBatControlRtShort;
                // Only reached by a value that passed the IsEnumDefined check but has no case
                // above, so OptionNotAvailable means "declared but not mapped", not "invalid".
                default:
                    return StringResources.OptionNotAvailable;
            }
        }

        /// <summary>
        /// Converts the LicenseOption value to a detailed string.
        /// </summary>
        /// <returns>String representation</returns>
        public static string ToDetailString(this LicenseOption optNr)
        {
            // Same guard as in ToShortString: a value that is not a declared member returns
            // OptionUndefined before the switch runs.
            if (!typeof(LicenseOption).IsEnumDefined(optNr))
            {
                return StringResources.OptionUndefined;
            }

            // Lists the same members in the same order as the short switch; keep the two lists in
            // step so that every member has both texts.
            switch (optNr)
            {
                case LicenseOption.Q1:
                    return StringResources.OptionQ1;
                case LicenseOption.Q4:
                    return StringResources.OptionQ4;
                case LicenseOption.QPlus:
                    return StringResources.OptionQPlus;
                case LicenseOption.MasterMode:
                    return StringResources.OptionMasterMode;
                case LicenseOption.Tfe:
                    return StringResources.OptionTFE;
                case LicenseOption.Aap:
                    return StringResources.OptionAAP;
                case LicenseOption.SasControl:
                    return StringResources.OptionSasControl;
                case LicenseOption.BatSim:
                    return StringResources.OptionBatSim;
                case LicenseOption.BatControl:
                    return StringResources.OptionBatControl;
                case LicenseOption.CapSim:
                    return StringResources.OptionCapSim;
                case LicenseOption.BaseLicense:
                    return StringResources.OptionBaseLicense;
                case LicenseOption.EtherCat:
                    return StringResources.EtherCat;
                case LicenseOption.Sweep:
                    return StringResources.SweepForTFE;
                case LicenseOption.Scpi:
                    return StringResources.OptionSCPI;
                case LicenseOption.Evse:
                    return StringResources.OptionEVSE;
                case LicenseOption.BaseLicenseLight:
                    return StringResources.OptionBaseLicenseLight;
                case LicenseOption.BatControlRt:
                    return StringResources.OptionBatControlRt;
                // As in ToShortString, a declared member without a case falls back to
                // OptionNotAvailable.
                default:
                    return StringResources.OptionNotAvailable;
            }
        }
    }
}
