using Ixmeto.Common.Functions;

namespace Ixmeto.G5.Common.SignificantFigures;

/// <summary>
/// Decimals of a power from the device's maximum power, maximum current times maximum voltage
/// (W), turned by the function into the unit the value is shown in.
/// </summary>
public class PowerSignificantDigits : SignificantDigitsBase
{
    public PowerSignificantDigits(float maximumCurrent, float maximumVoltage, IFloatFunction toShownUnit)
        : base(toShownUnit.CalculateY(maximumCurrent * maximumVoltage))
    {
    }
}
