using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public interface IFunctionGeneratorSequenceControl
    {
        /// <summary>
        /// Enable Function Generator.
        /// Reverse command: see NEW: Disable Ramp Generator.
        /// The function generator output stages can only be enabled together with the device. 
        /// See Oc2Control CORE_SEQUENCE_CONTROL.ENABLE
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>true when device has been enabled or was already enabled</returns>
        bool Enable(byte callerId = 0);

        /// <summary>
        /// Disable Function Generator.
        /// This is a GUI inherited implementation, which is identical with Disable Ramp Generator.
        /// See Oc2Control CORE_SEQUENCE_CONTROL.ENABLE = FALSE
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns><c>true</c> when it went ok, <c>false</c> when it didn't.</returns>
        bool Disable(byte callerId = 0);

        /// <summary>
        /// Get Enable Function Generator.
        /// Reverse command: Enable Ramp Generator.
        /// Disable Function Generator (switches the output stages off). 
        /// See Oc2Control CORE_SEQUENCE_CONTROL.ENABLE
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>the status (true == enabled)</returns>
        bool IsEnabled(byte callerId = 0);

        /// <summary>
        /// Get Setpoint Variable.        
        /// By default, the ramp is of voltage type; this means that the voltage setpoint becomes the quantity used by the ramp 
        /// generator. However, the ramp can also be used for setting other electrical setpoints such as current, power, 
        /// deactivation of the output on the basis of its own voltage or its external voltage or other internal voltages, and of 
        /// top / bottom cell switching of the auxiliary supply in the ext. (external) auxiliary supply operating mode. 
        /// See Oc2Control Float FrontEndConfigExt[RampPhysicalQuanity]
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>The physical quantity selected as setpoint</returns>
        FunctionGeneratorPhysicalQuantity GetPhysicalQuantity(byte callerId = 0);

        /// <summary>
        /// Set Setpoint Variable.        
        /// By default, the ramp is of voltage type; this means that the voltage setpoint becomes the quantity used by the ramp 
        /// generator. However, the ramp can also be used for setting other electrical setpoints such as current, power, 
        /// deactivation of the output on the basis of its own voltage or its external voltage or other internal voltages, and of 
        /// top / bottom cell switching of the auxiliary supply in the ext. (external) auxiliary supply operating mode. 
        /// See Oc2Control Float FrontEndConfigExt[RampPhysicalQuanity]
        /// </summary>
        /// <param name="functionGeneratorPhysicalQuantity">The quantity to be used for setting</param>
        /// <param name="callerId"></param>
        /// <returns>true when it goes ok.</returns>
        bool SetPhysicalQuantity(FunctionGeneratorPhysicalQuantity functionGeneratorPhysicalQuantity, byte callerId = 0);

        /// <summary>
        /// Get Sweep Function Delay.        
        /// After the sweep function has been finished, it has to wait for this time until a new one is allowed to be triggered. 
        /// The units are [second]. 
        /// Used by control: MIO_CONTROL.SWEEP_DELAY 
        /// NOTE: This method has nothing in common with Get Delay time (see FunctionGeneratorConfig)
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Sweep function delay, which is the pause between two executions of the function in second</returns>
        float GetSweepDelay(byte callerId = 0);

        /// <summary>
        /// Set Sweep Function Delay.        
        /// After the sweep function has been finished, it has to wait for this time until a new one is allowed to be triggered. 
        /// The units are [second]. 
        /// NOTE: This method has nothing in common with Set Delay time (see FunctionGeneratorConfig)
        /// </summary>
        /// <param name="delay">The sweep function delay to set in second</param>
        /// <param name="callerId"></param>
        /// <returns>True if the controller accepted the delay.</returns>
        /// \ingroup IPxMotionSystem
        /// \ingroup CAN
        /// \ingroup SEQUENCECONTROL
        bool SetSweepDelay(float delay, byte callerId = 0);

        /// <summary>
        /// Get Sweep Function Repeat Count.        
        /// This value repeats the sweep function after it has finished for specified to determine the number of times the 
        /// sweep function has to be repeated. 
        /// See Oc2Control UInt32 FgSweepFunctionRepeatCount
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Function generator sweep function repeat count</returns>
        uint GetSweepFunctionRepeatCount(byte callerId = 0);

        /// <summary>
        /// Set Sweep Function Repeat Count.        
        /// This value repeats the sweep function after it has finished for specified to determine the number of times the 
        /// sweep function has to be repeated.  
        /// See Oc2Control UInt32 FgSweepFunctionRepeatCount
        /// </summary>
        /// <param name="repeats">The number of repeats for the sweep function</param>
        /// <param name="callerId"></param>
        /// <returns>true on success</returns>
        bool SetSweepFunctionRepeatCount(uint repeats, byte callerId = 0);

        /// <summary>
        /// Get Trigger Mode.
        /// See Oc2Control MODE = SERIAL; maps to FrontEndConfigExt[TriggerMode] 
        /// From user interfaces perspective this reflects the configuration of the trigger mode. 
        /// At runtime the actual source for the trigger has to be check by evaluation of the FG state\'s.
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>Function generator trigger mode</returns>
        FunctionGeneratorTriggerMode GetTriggerMode(byte callerId = 0);

        /// <summary>
        /// Set Trigger Mode.
        /// See Oc2Control MODE = SERIAL; maps to FrontEndConfigExt[TriggerMode]
        /// </summary>
        /// <param name="triggerMode">The value to store</param>
        /// <param name="callerId"></param>
        /// <returns>true on success</returns>
        bool SetTriggerMode(FunctionGeneratorTriggerMode triggerMode, byte callerId = 0);

        /// <summary>
        /// Trigger Function Generator.        
        /// Triggers the ramp, sweep or burst function (this depends on Task Select). 
        /// See Oc2Control MODE = SERIAL. This is valid for \"Software Trigger\" selection only, see 
        /// <see cref="GetTriggerMode(byte)"/>.
        /// </summary>
        /// <returns>True if it worked.</returns>
        bool Trigger(byte callerId = 0);

        /// <summary>
        /// @brief Transparent suspend.
        /// @details Allows to temporary stop the sweep of the output by disabling the function generator sweep.   
        /// Command: MIO_CONTROL::FG_SWEEP mit Disable 
        /// Controller: MIO_Control sub_fg_sweep_suspend 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        bool Suspend(byte callerId = 0);

        /// <summary>
        /// @brief Transparent resume.
        /// @details Allows to restart function generator sweep after a transparent suspend operation.   
        /// Enables the ramp function after the transparent suspend operation.  
        /// Command: MIO_CONTROL::FG_SWEEP mit Enable 
        /// Controller: MIO_Control sub_fg_sweep_resume 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns></returns>
        bool Resume(byte callerId = 0);

        /// <summary>
        /// Get suspension state.        
        /// Indicates whether the ramp function has been transparently suspended. 
        /// Command: MIO_CONTROL::FG_SWEEP suspend 
        /// Controller: MIO_Control sub_fg_sweep_suspend 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>True when the ramp is suspended.</returns>
        bool IsSuspended(byte callerId = 0);

        /// <summary>
        /// Get Sequence Finish Behavior.        
        /// 
        /// This is used to select the response of the device to the end of the sequence. This is the default selection for the 
        /// curretly sequence. 
        /// See Oc2Control MODE = SERIAL, maps to ERROR 0x0459 (0 == OUTPUT_OFF, 1 == RESTART)
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>The selected behaviour.</returns>
        FunctionGeneratorSequenceFinishBehaviour GetSequenceFinishBehaviour(byte callerId = 0);

        /// <summary>
        /// Set Sequence Finish Behavior.        
        /// This is used to select the response of the device to the end of the sequence. This is the default selection for the 
        /// curretly sequence.
        /// See Oc2Control MODE = SERIAL, maps to ERROR 0x0459 (0 == OUTPUT_OFF, 1 == RESTART)
        /// </summary>
        /// <param name="behaviour">The reaction</param>
        /// <param name="callerId"></param>
        /// <returns><c>true</c> when the setting was accepted.</returns>
        bool SetSequenceFinishBehaviour(FunctionGeneratorSequenceFinishBehaviour behaviour, byte callerId = 0);

        /// <summary>
        /// Stop Function Generator Sequence.        
        /// This is a software trigger in task mode ramp set selector fails.
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns><c>true</c> when the device has been stopped.</returns>
        bool Stop(byte callerId = 0);


        /// This region contains all methods that are kept for backward compatibility in the core SW and the GUI. They will be 
        /// removed from the GUI-Part eventually. They can all be read in the controller or it is made sure in another way that 
        /// they show correct values.

        /// <summary>
        /// Get legacy state.       
        /// From user interfaces perspective this provides the state of the sequence control state machine. 
        /// See Oc2Control MODE = SERIAL 
        /// ERROR 0x0452 = SEQUENCERCONTROL_OUTPUT_STATUS 
        /// ERROR 0x0484 = OUTPUST_OFF 
        /// ERROR 0x0485 = STANDBY 
        /// ERROR 0x0486 = SWEEPCONTROL_PRESENT | RAMPCONTROL_PRESENT 
        /// ERROR 0x0487 = WAIT_FOR_TRIGGER 
        /// ERROR 0x0488 = FG_RUNNIG 
        /// ERROR 0x0499 = LOCKED 
        /// ERROR 0x049a = AUTO_RESTART 
        /// ERROR 0x049b = SUSPENDED 
        /// ERROR 0x0471 = ERROR 
        /// Remark:  
        /// This does not nesssarily represent a function state, e.g. a single PP. 
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>LEGACY_FG_OUTPUT_OFF or similar</returns>
        FunctionGeneratorLegacyState GetLegacyState(byte callerId = 0);

        /// <summary>
        /// Get Processor time for one cycle in Seconds.        
        /// See Oc2Control UInt32 FgCycleTime
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>The cycle time.</returns>
        float GetCycleTime(byte callerId = 0);

        /// <summary>
        /// Get Actual high level state of a given sequence.
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>The state of the function generator.</returns>
        FunctionGeneratorState GetState(byte callerId = 0);

        /// <summary>
        /// Execute a command sequence.
        /// Executes a sequence determined per command for the function generator and waits until it has been completed.
        /// </summary>
        /// <param name="command">The high level command to be executed</param>
        /// <param name="callerId"></param>
        /// <returns>Resulting state. It is hard to tell if the command was performed because of the asynchronous and slow behaviour of the device.</returns>
        bool SetCommand(FunctionGeneratorCommand command, byte callerId = 0);

        /// <summary>
        /// Get minimum Frequency in Hz.
        /// Returns
        ///  1000Hz.
        ///  1.83uHz
        /// See Oc2Control Float FrequencyRange[Maximum]
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>lower frequency limit in Hz</returns>
        float GetMinimumFrequency(byte callerId = 0);

        /// <summary>
        /// Get maximum frequency in Hz.        
        /// Returns
        ///  1000Hz.
        ///  1.83uHz
        /// See Oc2Control Float FrequencyRange[Minimum]
        /// </summary>
        /// <param name="callerId"></param>
        /// <returns>the high limit</returns>
        float GetMaximumFrequency(byte callerId = 0);
    }
}
