using System;
using System.Linq;

namespace Ixmeto.G5.Common.SignificantFigures;

/// <summary>
/// Shows a value with as many decimals as the device maximum leaves for
/// <see cref="SignificantDigitCount"/> digits: a maximum of 1500 gives 1 decimal, 60 gives 3,
/// 0.04 gives 6 (at most <see cref="MaximumDecimalPlaces"/>). A maximum of 0, NaN or infinity
/// counts as one digit before the point.
/// </summary>
public abstract class SignificantDigitsBase : ISignificantDigits
{
    public const int SignificantDigitCount = 5;

    public const uint MaximumDecimalPlaces = 6;

    protected SignificantDigitsBase(float maximum)
    {
        DecimalPlaces = (uint)Math.Clamp(SignificantDigitCount - IntegerDigits(maximum), 0, (int)MaximumDecimalPlaces);
    }

    public string FormatString => "F" + DecimalPlaces;

    public uint DecimalPlaces { get; set; }

    public float Increment => (float)Math.Pow(10, -DecimalPlaces);

    /// <summary>
    /// A negative value that rounds to zero ("-0.00") is shown without its sign ("0.00").
    /// </summary>
    public static string EliminateNegativeZero(string formattedValue)
    {
        if (formattedValue is not null && formattedValue.StartsWith("-")
            && formattedValue.Any(char.IsDigit) && formattedValue.Where(char.IsDigit).All(c => c == '0'))
        {
            return formattedValue.Substring(1);
        }

        return formattedValue;
    }

    /// <summary>
    /// Digits before the decimal point of the maximum (0 or less below 1: 0.04 gives -1).
    /// </summary>
    private static int IntegerDigits(double maximum)
    {
        maximum = Math.Abs(maximum);
        if (double.IsNaN(maximum) || double.IsInfinity(maximum) || maximum == 0)
        {
            return 1;
        }

        int digits = 1;
        for (; maximum >= 10 && digits < 40; maximum /= 10) digits++;
        for (; maximum < 1 && digits > -40; maximum *= 10) digits--;
        return digits;
    }
}
