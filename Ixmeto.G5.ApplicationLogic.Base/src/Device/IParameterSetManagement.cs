using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Set ids are ushort, yet auto load treats 255 as a reset marker and only 0 to 254 count as
    /// active.
    /// </summary>
    public interface IParameterSetManagement
    {
        /*
         * Active set identifier of the loaded active parameter set
         */
        ushort GetActiveSetId(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Check if parameter set id exists
         */
        bool ExistsSetId(ushort setId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Load the parameter set
         */
        bool LoadParameterSet(ushort setId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Store the current active parameter set
         */
        bool StoreParameterSet(ushort setId, string name, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Copy source parameter set to a target parameter set
         */
        bool CopyParameterSet(ushort sourceSetId, ushort targetSetId, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Delete a parameter set permanently (parameter set file)
         */
        bool DeleteParameterSet(ushort setId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Store the current configuration as default parameter set with the provided name.
         */
        bool StoreDefaultParameterSet(ushort setId, string name, 
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        
        /*
         * Auto load parameter set id
         */
        ushort GetAutoLoadSetId(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        /// <summary>
        /// Storing 255 here has the same effect as ResetAutoLoadSetId, after which IsAutoLoadActive
        /// returns false.
        /// </summary>
        bool SetAutoLoadSetId(ushort setId, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Autoload set id 255 is used to set the autoload id back 
         */
        bool ResetAutoLoadSetId(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Returns true in case auto load feature is active:
         * Note: Because the autoload id 255 is a special id to reset autoload, the auto load id is considered as inactive (=false) in this case
         *       Only auto load id set to 0..254 returns as true here
         */
        bool IsAutoLoadActive(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get digital input pin states (see ES) for control of the parameter set ID selection through parameter set select pins 1 and 2
         * DIO 7 (set select 1) and 8 (set select 2)
         * combination of (DigitalInputOutputState, DigitalInputOutputState) <> parameter set id
         */
        ushort GetDigitalInputControlSetId(Tuple<DigitalInputOutputState, DigitalInputOutputState> parameterSetSelectPinStates,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Assigns the set id that is selected when the two select pins, DIO 7 and DIO 8, show the
        /// given states.
        /// </summary>
        bool SetDigitalInputControlSetId(Tuple<DigitalInputOutputState, DigitalInputOutputState> parameterSetSelectPinStates, ushort setId,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// The user level needed to load a parameter set.
        /// </summary>
        UserLevelType GetLoadUserLevel(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Changes the user level needed to load a parameter set.
        /// </summary>
        bool SetLoadUserLevel(UserLevelType userLevel, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// The user level needed to store a parameter set.
        /// </summary>
        UserLevelType GetStoreUserLevel(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
        
        /// <summary>
        /// Changes the user level needed to store a parameter set.
        /// </summary>
        bool SetStoreUserLevel(UserLevelType userLevel, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

    }
}
