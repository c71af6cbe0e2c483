/*
 * Lists the argument identifiers a block function can take: power, voltage, current, resistance,
 * reduction factor, digital outputs, ripple and wait time. A read-side copy keeps the same values
 * and adds -1 for when no argument is available.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    [Serializable]
    public enum BlockFunctionArgumentID
    {
		None = 0,
		PChargeW = 1,
		PCutOffChargeW = 2,
		PDischargeW = 3,
		PСutOffDischargeW = 4,
		UChargeV = 5,
		UMaxChargeV = 6,
		UHoldChargeV = 7,
		UEndChargeV = 8,
		UDischargeV = 9,
		UMinDischargeV = 10,
		UEndDischargeV = 11,
		IChargeA = 12,
		IMaxChargeA = 13,
		ICutOffChargeA = 14,
		IDischargeA = 15,
		IMaxDischargeA = 16,
		ICutOffDischargeA = 17,
		RDischargeOhm = 18,
		ReductionFactor = 19,
		DigitalOutput1 = 20,
		DigitalOutput2 = 21,
		DigitalOutput3 = 22,
		DigitalOutput4 = 23,
		DigitalOutput5 = 24,
		DigitalOutput6 = 25,
		RippleAmplitudeA = 26,
		RippleFrequencyHz = 27,
		/// <summary>
		/// WaitTime is 99 after a run from 0 to 27, so code that checks these IDs as one contiguous
		/// range would reject it.
		/// </summary>
		WaitTime = 99,
	}

    /// <summary> BlockFunctionArgumentIDRead, BlockFunctionArgumentID with additional enums for reading functionality
    public enum BlockFunctionArgumentIDRead
    {
        /// <summary>
        /// Only the read enum has -1, so rule it out before casting a read value to
        /// BlockFunctionArgumentID.
        /// </summary>
        NoArgumentIDAvailable = -1,
		None = 0,
		PChargeW = 1,
		PCutOffChargeW = 2,
		PDischargeW = 3,
		PСutOffDischargeW = 4,
		UChargeV = 5,
		UMaxChargeV = 6,
		UHoldChargeV = 7,
		UEndChargeV = 8,
		UDischargeV = 9,
		UMinDischargeV = 10,
		UEndDischargeV = 11,
		IChargeA = 12,
		IMaxChargeA = 13,
		ICutOffChargeA = 14,
		IDischargeA = 15,
		IMaxDischargeA = 16,
		ICutOffDischargeA = 17,
		RDischargeOhm = 18,
		ReductionFactor = 19,
		DigitalOutput1 = 20,
		DigitalOutput2 = 21,
		DigitalOutput3 = 22,
		DigitalOutput4 = 23,
		DigitalOutput5 = 24,
		DigitalOutput6 = 25,
		RippleAmplitudeA = 26,
		RippleFrequencyHz = 27,
		WaitTime = 99,
	}
}
