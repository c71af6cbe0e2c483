/*
 * Lists the functions an analog input can be assigned, numbered 0 to 17 with no gaps.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum AnalogInputFunction
    {
        /// <summary>
        /// None is 0, so it is also the value of an unset field of this type.
        /// </summary>
        None = 0,
        VoltageMinimum = 1,
        VoltageReference = 2,
        VoltageMaximum = 3,
        CurrentMinimum = 4,
        CurrentReference = 5,
        CurrentMaximum = 6,
        PowerMinimum = 7,
        PowerReference = 8,
        PowerMaximum = 9,
        InternalResistanceReference = 10,
        InternalConductanceReference = 11,
        LoadResistanceReference = 12,
        InsulationMonitoringMeasure = 13,
        /// <summary>
        /// The modulation variants, 14 to 17, follow the reference functions and pair with voltage,
        /// current, power and load resistance in that order.
        /// </summary>
        VoltageReferenceModulation = 14,
        CurrentReferenceModulation = 15,
        PowerReferenceModulation = 16,
        LoadResistanceReferenceModulation = 17,
    }
}
