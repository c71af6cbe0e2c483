/*
 * Defines AC grid mode and compatibility values, and a contract that reads the active, supported
 * and preset modes and the compatibility. Only the preset mode can be written, and every call
 * takes an optional caller id.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device.AcGridSettings
{
    public enum AcGridCompatibility
    {
        Legacy,
        Limited,
        Full,
    }

    public enum AcGridMode
    {
        Legacy,
        Extended,
    }

    public interface IAcGridGeneral
    {
        AcGridMode GetActiveAcGridMode(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        AcGridMode GetSupportedAcGridMode(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        AcGridMode GetPresetAcGridMode(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Returns void, so no success flag is passed back to the caller.
        /// </summary>
        void SetPresetAcGridMode(AcGridMode acGridMode, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        AcGridCompatibility GetAcGridCompatibility(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
