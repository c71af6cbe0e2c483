namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// The interface for a function generator curve.
/// </summary>
public interface IFuncGenCurve
{
    /// <summary>
    /// Calculates the maximal value of the curve.
    /// </summary>
    /// <returns>Maximal value calculated</returns>
    float GetMaximalValue();

    /// <summary>
    /// Calculates the minimal value of the curve.
    /// </summary>
    /// <returns>Minimal value calculated</returns>
    float GetMinimalValue();

    /// <summary>
    /// Limit the amplitude and offset to the available constraint.
    /// </summary>
    /// <returns>Limited value.</returns>
    /// <param name="amplitudeOffset">The amplitude and/or offset.</param>
    double LimitAmplitudeAndOffsetToConstraints(double amplitudeOffset);

    /// <summary>
    /// Limit the curve to the available constraints.
    /// </summary>
    /// <param name="inputValue">The input value (hz, deg, %).</param>
    /// <returns>Limited value of the input value.</returns>
    double LimitInputValueToConstraints(double inputValue);
}
