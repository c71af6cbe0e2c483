using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> 
    /// NoBlockFunction: Guard value
    /// ChargeConstantVoltageCV: The block function sets the output type to output voltage and Current and triggers a positive rating.
    /// ChargeConstantCurrent:The block function sets the output type to output Current ana Voltage and triggers a positive rating.
    /// ChargeConstantPower:The block function sets the output type to output power and Current and Voltage and triggers a positive rating.
    /// ChargeIUoU:The block function sets the output type to output Current and Voltage and triggers a positive rating.
    /// ChargeCC_CV:The block function sets the output to output Current and Voltage and triggers a positive rating.
    /// ChargeCP_CV:The block function sets the output to output power and voltage and triggers a positive rating.
    /// ChargeCC_StepDown:The block function sets the output type to output current step down and voltage and triggers a positive rating.
    /// ChargeCP_StepDown:The block function sets the output type to output power step down and voltage and triggers a positive rating.
    /// DischargeConstantVoltage:The block function sets the output type to output voltage and Current and triggers a negative rating.
    /// DischargeConstantCurrent:The block function sets the output type to output Current and voltage and triggers a negative rating.
    /// DischargeConstantPower: The block function sets the output type to output power and Current and Voltage and triggers a negative rating.
    /// DischargeConstantResistanceCR:The block function sets the output type to output voltage and current in a linear resistance function and triggers a negative rating. 
    /// DischargeCC_CV:The block function sets the output to Current and Voltage and triggers a negative rating.
    /// DischargeCP_CV:The block function sets the output to output power and voltage and triggers a negative rating.
    /// DischargeCC_StepDown:The block function sets the output type to output current step down and voltage and triggers a negative rating.
    /// DischargeCP_StepDown:The block function sets the output type to output power step down and voltage and triggers a negative rating.
    /// DigitalOutput: The block function sets the digital output of the cell tester.
    /// Wait: The block function blocks the execution of the block during the appointed time. Be aware, that the sequencer is checking the stop criteria also during waiting time.
    /// DriveCycle: The block function executes the appointed drive cycle. Be aware that a drive cycle must have been send to the cell tester prior executing a block with DriveCylce function. 
    [Serializable]
    public enum BlockFunction
    {
		/// <summary>
		/// Zero is the guard value for a block whose function has not been set.
		/// </summary>
		NoBlockFunction = 0,
		/// <summary>
		/// Functions one to eight are charge functions and trigger a positive rating.
		/// </summary>
		ChargeConstantVoltageCV = 1,
		ChargeConstantCurrent = 2,
		ChargeConstantPower = 3,
		ChargeIUoU = 4,
		ChargeCC_CV = 5,
		ChargeCP_CV = 6,
		ChargeCC_StepDown = 7,
		ChargeCP_StepDown = 8,
		/// <summary>
		/// Functions nine to sixteen are discharge functions and trigger a negative rating.
		/// </summary>
		DischargeConstantVoltage = 9,
		DischargeConstantCurrent = 10,
		DischargeConstantPower = 11,
		DischargeConstantResistanceCR = 12,
		DischargeCC_CV = 13,
		DischargeCP_CV = 14,
		DischargeCC_StepDown = 15,
		DischargeCP_StepDown = 16,
		DigitalOutput = 17,
		/// <summary>
		/// Stop criteria are still checked while waiting, so a criterion can end the wait early.
		/// </summary>
		Wait = 18,
		/// <summary>
		/// A drive cycle must already have been sent to the cell tester before a block with this
		/// function runs.
		/// </summary>
		DriveCycle = 99,
	}
}
