using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> Less, LessOrEqual, Equal, GreaterOrEqual, Greater, NotEqual
    [Serializable]
    public enum CompareOperator
	{
		/// <summary>
		/// The operator compares the measured criterion against the configured compare value.
		/// </summary>
		Less = 0,
		LessOrEqual = 1,
		Equal = 2,
		GreaterOrEqual = 3,
		Greater = 4,
		NotEqual = 5,
	}
}
