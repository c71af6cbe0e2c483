namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The pin states of the digital inputs as one mask.
    /// </summary>
    public interface IInputPinState
    {
        DigitalInputMask GetDigitalInputPinStateMask(byte callerId = 0);
    }
}
