using Ixmeto.G5.Common;
using System;
using System.Numerics;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Selects whether an active relay opens or closes its normally open contact.
    /// </summary>
    public enum RelayPolarity
    {
        ActiveOpen = 0,
        ActiveClosed = 1
    }

    /// <summary>
    /// Physical state of the normally open contact.
    /// </summary>
    public enum RelayContactState
    {
        Open = 0,
        Closed = 1
    }

    /// <summary>
    /// Transition marks a contact that is switching between Open and Closed.
    /// </summary>
    public enum ReversePolarityProtectionRelayState
    {
        Open = 0,
        Closed = 1,
        Transition = 2
    }

    /// <summary>
    /// The relay state can follow its function rather than the user defined state; see
    /// GetUserDefinedState.
    /// </summary>
    public interface IRelayOutputs
    {
        /*
         * Get state of the relay output (0=deactive, 1=active)
         */
        DigitalInputOutputState GetState(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get relay output function
         */
        DigitalOutputFunction GetFunction(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set relay output function. Some functions may require unlocking (coding)
         */
        bool SetFunction(DigitalRelayOutput relayOutput, DigitalOutputFunction function,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get normally open contact polarity
         */
        RelayPolarity GetNormallyOpenContactPolarity(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set normally open contact polarity
         */
        bool SetNormallyOpenContactPolarity(DigitalRelayOutput relayOutput, RelayPolarity polarity,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * DEPRECATED
         * Enable/disable changing relay functions when the system is in USERMODE_Developer
         * This is a special feature to make the usage of the LV500HP reverse polarity protection output easier
         * Only LV500HP!
         */
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        bool EnableCustomFunctionChange(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Counterpart of EnableCustomFunctionChange; it is deprecated along with it.
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        bool DisableCustomFunctionChange(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// Deprecated along with EnableCustomFunctionChange.
        /// </summary>
        [Obsolete("This method is deprecated and will be removed in future versions.")]
        bool IsCustomFunctionChangeEnabled(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * User defined relay output state
         * Some functions override the state (e.g. function "Error" always shows the error state)
         */
        DigitalInputOutputState GetUserDefinedState(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /// <summary>
        /// The value may have no visible effect while the relay function overrides the state.
        /// </summary>
        bool SetUserDefinedState(DigitalRelayOutput relayOutput, DigitalInputOutputState state,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get change function user right
         */
        UserLevelType GetUserLevel(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Set change function user right (needs specific user right to use this method)
         */
        bool SetUserLevel(DigitalRelayOutput relayOutput, UserLevelType userLevel,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);


        /// <summary>
        /// Contact state after the polarity has been applied.
        /// </summary>
        RelayContactState GetNormallyOpenContactState(DigitalRelayOutput relayOutput,
            byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
