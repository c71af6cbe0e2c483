using Ixmeto.Common.Utilities.Generics;
using Ixmeto.Common.DeviceControl.ValueItems;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    //! Interface providing functionality for monitoring changes in actual control values.
    public partial interface IActualControlValuesMonitoring
    {
        /// <summary>Gets the output voltage value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetOutputVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        
        /// <summary>Gets the output current value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetOutputCurrentValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        
        /// <summary>Gets the output power value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetOutputPowerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        
        /// <summary>Gets the sense voltage value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetSenseVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        
        /// <summary>Gets the input voltage RMS value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetInputVoltageRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
         
        /// <summary>Gets the input current RMS value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetInputCurrentRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        
        /// <summary>Gets the input power RMS value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetInputPowerRmsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>Gets the output resistance value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetOutputResistanceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>Gets the low pass filter cut off frequency value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetLowPassFilterCutOffFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>Gets the is acinput voltage adjusted value item.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetAcInputVoltageAdjustedValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
