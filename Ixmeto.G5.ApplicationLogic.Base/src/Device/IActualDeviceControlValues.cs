/*
 * Adds two float readings to the actual control values: the serial-circuit output voltage and the
 * parallel-circuit output current.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IActualDeviceControlValues : IActualControlValues
    {
        float GetSerialCircuitOutputVoltage(byte callerId = 0);
        float GetParallelCircuitOutputCurrent(byte callerId = 0);
    }
}
