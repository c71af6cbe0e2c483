using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Factory defaults are kept apart from the stored settings; loading falls back to them when no
    /// valid stored settings exist.
    /// </summary>
    public interface IParameterManagement
    {
        /*
         * Stores all settable object directory values containing the current configuration to the storage
         * area.
         */
        bool StoreSettings(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Loads the settings from the storage area in case there are valid settings. If not -> factory defaults
         * will be loaded.
         * In any case -> factory default settings may not be overwritten or deleted.
         */
        bool LoadSettings(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);


        /// <summary>
        /// Removes the stored settings, leaving the factory defaults in place so that a later
        /// LoadSettings falls back to them.
        /// </summary>
        bool DeleteSettings(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Stores the current configuration as factory default settings.
         */
        bool StoreFactoryDefaultSettings(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Loades the factory default settings into the device.
         */
        bool LoadFactoryDefaultSettings(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Loads the factory default settings into the device without calibration calibration, without act scaling
         * and without adjustment transparency.
         */
        bool LoadFactoryDefaultSettingsWithoutAdjustments(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Tells whether factory defaults have been stored by StoreFactoryDefaultSettings.
        /// </summary>
        bool HasFactoryDefaultSettings(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Stores all settable object directory values containing the current configuration to the storage
         * area - User settings (User Settings ID 2 - 15)
         */
        bool StoreUserSettings(ushort settingsId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Loads the settings from the storage area - User settings (User Settings ID 2 - 15)
         * Files are stored in \var\log\user
         */
        bool LoadUserSettings(ushort settingsId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Loads the settings from the storage area - User settings (User Settings ID 2 - 15)
         * Files are stored in \var\log\user
         * However it does not load the following settings:
         * Adjust transparency settings, Act scaling settings, Calibration settings
         */
        bool LoadUserSettingsWithoutAdjustments(ushort settingsId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Deletes only User settings files (User Settings ID 2 - 15)
         * We cannot delete factory settings
         */
        bool DeleteUserSettings(ushort settingsId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Checks if the user settings file exists on the device
         */
        bool HasUserSettings(ushort settingsId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
