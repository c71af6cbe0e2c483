namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The functions a device offers for its digital (and relay) outputs.
    /// </summary>
    public interface IDigitalOutputFunctions : IDigitalFunctions<DigitalOutputFunction>
    {
    }
}
