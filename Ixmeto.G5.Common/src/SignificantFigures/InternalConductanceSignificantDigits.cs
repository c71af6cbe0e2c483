using Ixmeto.Common.Functions;

namespace Ixmeto.G5.Common.SignificantFigures;

/// <summary>
/// Decimals of the internal conductance from the device's maximum current over maximum voltage
/// (S), turned by the function into the unit the value is shown in.
/// </summary>
public class InternalConductanceSignificantDigits : SignificantDigitsBase
{
    public InternalConductanceSignificantDigits(float maximumCurrent, float maximumVoltage, IFloatFunction toShownUnit)
        : base(toShownUnit.CalculateY(maximumCurrent / maximumVoltage))
    {
    }
}
