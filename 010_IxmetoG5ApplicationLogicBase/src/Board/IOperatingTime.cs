namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// The totals are absolute counters. The relative counters can be reset.
    /// </summary>
    public interface IOperatingTime
    {
        uint GetOperatingTime(byte callerId = (byte)0);


        uint GetOperatingTimeVoltageOn(byte callerId = (byte)0);


        uint GetRelativeOperatingTime(byte callerId = (byte)0);


        uint GetRelativeOperatingTimeVoltageOn(byte callerId = (byte)0);


        /// <summary>
        /// Resets only the relative counter. The absolute total is not touched.
        /// </summary>
        bool ResetRelativeOperatingTime(byte callerId = (byte)0);


        bool ResetRelativeOperatingTimeVoltageOn(byte callerId = (byte)0);

    }
}
