namespace Ixmeto.G5.Common.SignificantFigures;

/// <summary>
/// Decimals of a current from the device's largest current magnitude (A).
/// </summary>
public class CurrentSignificantDigits : SignificantDigitsBase
{
    public CurrentSignificantDigits(float maximumCurrent)
        : base(maximumCurrent)
    {
    }
}
