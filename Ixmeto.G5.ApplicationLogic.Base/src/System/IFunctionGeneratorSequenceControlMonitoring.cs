using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Monitoring counterpart of IFunctionGeneratorSequenceControl. Each method returns a ValueItem
    /// refreshed at the requested update frequency. For the enable item, check State before reading
    /// the value: NotChanged means the device rejected the command, and Changed means the device
    /// reported true for the new state. The trigger, suspend and stop items are boolean command
    /// flags. The legacy state item is labelled as the last error or warning, so its value must not
    /// be read as the current run state; use the state item for that. The legacy items are kept for
    /// backward compatibility only. Every method takes an optional callerId that defaults to 0.
    /// </summary>
    public interface IFunctionGeneratorSequenceControlMonitoring
    {
        /// <summary>
        /// Get Enable Function Generator  << FUEN [BOOLEAN] >>
        /// 
        /// ValueItem.State will be 
        /// - <see cref="ValueItemOperatingState.NotChanged"/> if the command was rejected by the device.
        /// - <see cref="ValueItemOperatingState.Changed"/> if the device returned <c>true</c> for the new state
        /// </summary>
        ValueItem GetEnableValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sweep Function Delay in s  << FSDEL [REAL] >>
        /// </summary>
        ValueItem GetSweepDelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sweep Function Repeat Count  << FSREP [INTEGER] >>
        /// </summary>
        ValueItem GetSweepFunctionRepeatCountValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Trigger Mode  << FUTG [INTEGER] >>
        /// </summary>
        ValueItem GetTriggerModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Trigger Function Generator  << FUSTR [BOOLEAN] >>
        /// </summary>
        ValueItem GetTriggerValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Suspend Generator  << FUSUSP [BOOLEAN] >> 
        /// </summary>
        ValueItem GetSuspendValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Sequence Finish Behavior  << FUFFN [INTEGER] >>
        /// </summary>
        ValueItem GetSequenceFinishBehaviourValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Stop Function Generator Sequence  << FUSTOP [BOOLEAN] >>
        /// </summary>
        ValueItem GetStopValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// \name LegacyMethods 
        /// @{ This set of methods is kept for backward compatibility in the core SW and the GUI. They will be removed from the 
        /// GUI-Part eventually. They can all be read in the controller or it is made sure in another way that they show correct 
        /// values. 

        /// <summary>
        /// Get Last Error or Warning  << FURESU [INTEGER] >> LEGACY
        /// </summary>
        ValueItem GetLegacyStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Cycle Time for one Processor Cycle in Seconds  << FUCTI [REAL] >>
        /// </summary>
        ValueItem GetCycleTimeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Physical Quantity  << FUSPV [INTEGER] >>
        /// </summary>
        ValueItem GetPhysicalQuantityValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Function Generator State  << FUSQS [INTEGER] >>
        /// </summary>
        ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Execute Function Generator Command  << FECS [INTEGER] >>
        /// </summary>
        ValueItem GetCommandValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Minimum Function Generator Frequency  << FFRE [REAL] >>
        /// </summary>
        ValueItem GetMinimumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Get Maximum Function Generator Frequency  << FTO [REAL] >>
        /// </summary>
        ValueItem GetMaximumFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
