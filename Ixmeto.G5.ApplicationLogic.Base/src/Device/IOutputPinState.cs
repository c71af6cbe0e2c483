
/*
 * Exposes a single read of the output pin states as a DigitalOutputMask.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IOutputPinState
    {
        DigitalOutputMask GetDigitalOutputPinStateMask(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
