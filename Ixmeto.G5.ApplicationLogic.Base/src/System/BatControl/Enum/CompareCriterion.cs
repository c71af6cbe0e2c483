/*
 * Names the measured quantities a stop criterion can compare against, with units in the names. A
 * read-side copy shares values 0 to 10 and adds -1 for when no criterion is available.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    [Serializable]
    public enum CompareCriterion
	{
		Time_s = 0,
		OutputCurrent_A = 1,
		OutputVoltage_V = 2,
		OutputPower_W = 3,
		Charge_Ah = 4,
		DigitalInput1 = 5,
		DigitalInput2 = 6,
		DigitalInput3 = 7,
		DigitalInput4 = 8,
		DigitalInput5 = 9,
		DigitalInput6 = 10,
	}

    /// <summary> CompareCriterionRead, CompareCriterion with additional enums for reading functionality
    public enum CompareCriterionRead
    {
        NoCompareCriterionAvailable = -1,
		Time_s = 0,
		OutputCurrent_A = 1,
		OutputVoltage_V = 2,
		OutputPower_W = 3,
		Charge_Ah = 4,
		DigitalInput1 = 5,
		DigitalInput2 = 6,
		DigitalInput3 = 7,
		DigitalInput4 = 8,
		DigitalInput5 = 9,
		DigitalInput6 = 10,
	}
}
