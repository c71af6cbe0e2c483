/*
 * Reads total and relative operating-time counters, each with a voltage-on variant, and resets the
 * two relative counters.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IOperatingTime
    {
        uint GetOperatingTime(byte callerId = 0);


        uint GetOperatingTimeVoltageOn(byte callerId = 0);


        uint GetRelativeOperatingTime(byte callerId = 0);


        uint GetRelativeOperatingTimeVoltageOn(byte callerId = 0);


        bool ResetRelativeOperatingTime(byte callerId = 0);


        bool ResetRelativeOperatingTimeVoltageOn(byte callerId = 0);

    }
}
