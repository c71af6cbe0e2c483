using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum
{
    /// <summary> 
    /// Config: The battery is currently configured over bms. 
    /// Ready: Battery configuration has been finished successfully, the battery can be used for sequencing
    /// </summary>
    public enum BatteryConfigOperationState
    {
		/// <summary>
		/// A battery must reach Ready before sequencing may use it.
		/// </summary>
		Config = 0,
		Ready = 1,
	}
}
