namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Represents an interface to set all properties of a function generator waveform.
/// </summary>
public interface IFuncGenCurveSettings : IFuncGenSettings
{
    /// <summary>
    /// Generates <see cref="IFuncGenCurve"/> depending on the settings made.
    /// </summary>
    /// <returns>A created <see cref="IFuncGenCurve"/>.</returns>
    IFuncGenCurve GenerateFuncGenCurve();

    /// <summary>
    /// Forces a full recalculation of all properties that are depending on each other (like amplitude, offset and crest factor).
    /// </summary>
    void ForceUpdateOfAllProperties();
}
