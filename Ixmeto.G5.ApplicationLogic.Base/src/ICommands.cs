
// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>An interface for commands.</summary>
    public partial interface ICommands
    {
        /// <summary>Sets the operation mode to voltage on.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool VoltageOn(byte callerId = 0);

        /// <summary>Sets the operation mode to voltage off.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool VoltageOff(byte callerId = 0);


        /// <summary>Clears the errors if possible.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool ClearErrors(byte callerId = 0);

        /// <summary>Clears the warnings if possible.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool ClearWarnings(byte callerId = 0);

        /// <summary>Clears the incidents if possible.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool ClearIncidents(byte callerId = 0);


        /// <summary>Resets the device. This call will only work if the power pack is not in 'Control ON - Voltage' state.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool Reset(byte callerId = 0);

        /// <summary>Save the current user settings into the flash memory.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool SaveSettings(byte callerId = 0);


        /// <summary>Sets the operation mode to test mode 'on'. If called subsequently the power pack keeps its current values.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool StartTestMode(byte callerId = 0);

        /// <summary>Sets the operation mode of the power pack to test mode 'off'.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        bool StopTestMode(byte callerId = 0);
    }
}
