using Ixmeto.Common.Utilities.Generics;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>The actual control values interface.</summary>
    public partial interface IActualControlValues
    {
        /// <summary>Gets the output voltage.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetOutputVoltage(byte callerId = 0);

        /// <summary>Gets the output current.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetOutputCurrent(byte callerId = 0);

        /// <summary>Gets the output power.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetOutputPower(byte callerId = 0);

        /// <summary>Gets the sense voltage.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetSenseVoltage(byte callerId = 0);

        /// <summary>Gets the input voltage RMS.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetInputVoltageRms(byte callerId = 0);

        /// <summary>Gets the input current RMS.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetInputCurrentRms(byte callerId = 0);

        /// <summary>Gets the input power RMS.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetInputPowerRms(byte callerId = 0);


        /// <summary>Gets the output resistance.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetOutputResistance(byte callerId = 0);

        /// <summary>Gets the low pass filter cut off frequency.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// Low pass filter cut-off frequency
        /// </returns>
        float GetLowPassFilterCutOffFrequency(byte callerId = 0);

        /// <summary>Is the measured AC input voltage adjusted?</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// Is the measured AC input voltage adjusted?
        /// </returns>
        bool IsAcInputVoltageAdjusted(byte callerId = 0);
    }
}
