using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Defines the available function generator waveforms.
/// </summary>
[Serializable]
public enum FunctionGeneratorWaveformInternal
{
    /// <summary>
    /// No waveform.
    /// </summary>
    None = 0,

    /// <summary>
    /// Sinosuidal waveform.
    /// </summary>
    Sine = 1,

    /// <summary>
    /// Rectified sinosuidal waveform.
    /// </summary>
    RectifiedSine = 2,

    /// <summary>
    /// Rectangle waveform.
    /// </summary>
    Rectangle = 3,

    /// <summary>
    /// Triangle waveform.
    /// </summary>
    Triangle = 4,

    /// <summary>
    /// User define waveform.
    /// </summary>
    UserDefined = 5,

    /// <summary>
    /// Application area programming (aap) waveform.
    /// </summary>
    ApplicationAreaProgramming = 6,

    /// <summary>
    /// Solar array simulation waveform.
    /// </summary>
    SolarArraySimulation = 7
}
