namespace Ixmeto.G5.Common.SignificantFigures;

/// <summary>
/// Decimals of a voltage from the device's maximum voltage (V).
/// </summary>
public class VoltageSignificantDigits : SignificantDigitsBase
{
    public VoltageSignificantDigits(float maximumVoltage)
        : base(maximumVoltage)
    {
    }
}
