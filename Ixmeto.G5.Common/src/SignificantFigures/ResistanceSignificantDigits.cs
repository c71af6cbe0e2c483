using Ixmeto.Common.Functions;

namespace Ixmeto.G5.Common.SignificantFigures;

/// <summary>
/// Decimals of a resistance from the device's maximum voltage over maximum current (Ohm), turned
/// by the function into the unit the value is shown in.
/// </summary>
public class ResistanceSignificantDigits : SignificantDigitsBase
{
    public ResistanceSignificantDigits(float maximumCurrent, float maximumVoltage, IFloatFunction toShownUnit)
        : base(toShownUnit.CalculateY(maximumVoltage / maximumCurrent))
    {
    }
}
