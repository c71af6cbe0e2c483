using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Generates function generator base function types to be used.
/// </summary>
[Serializable]
public enum FuncGenBaseFunctionType
{
    /// <summary>
    /// Sine waveform.
    /// </summary>
    Sine,

    /// <summary>
    /// Square waveform.
    /// </summary>
    Square,

    /// <summary>
    /// Triangle waveform.
    /// </summary>
    Triangle,

    /// <summary>
    /// UserDefined waveform.
    /// </summary>
    UserDefined,

    /// <summary>
    /// Aap sinusoidal - voltage waveform characteristic.
    /// </summary>
    Aap
}
