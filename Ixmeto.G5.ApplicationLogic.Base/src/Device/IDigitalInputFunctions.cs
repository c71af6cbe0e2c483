namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The functions a device offers for its digital inputs.
    /// </summary>
    public interface IDigitalInputFunctions : IDigitalFunctions<DigitalInputFunction>
    {
    }
}
