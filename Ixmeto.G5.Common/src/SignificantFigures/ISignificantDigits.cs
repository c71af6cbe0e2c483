/*
 * Declares a contract exposing a format string, settable decimal places, and an increment.
 */
namespace Ixmeto.G5.Common.SignificantFigures;

public interface ISignificantDigits
{
    string FormatString { get; }

    /// Decimal places
    uint DecimalPlaces { get; set; }
    
    float Increment { get; }
}
