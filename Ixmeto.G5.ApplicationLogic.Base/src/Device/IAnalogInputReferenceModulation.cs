/*
 * Gets and sets the modulation range scale maximum as a float, with the setter returning a bool,
 * and reads the effective reference value.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IAnalogInputReferenceModulation
    {
        float GetModulationRangeScaleMaximumValue(byte callerId = 0);
        bool SetModulationRangeScaleMaximumValue(float scale, byte callerId = 0);
        float GetEffectiveReferenceValue(byte callerId = 0);
    }
}
