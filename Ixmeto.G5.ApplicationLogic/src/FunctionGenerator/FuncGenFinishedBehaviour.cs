using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Defines the behavior when the function generator waveform has been done.
/// </summary>
[Serializable]
public enum FuncGenFinishedBehaviour
{
    /// <summary>
    /// Hold value of waveform levels.
    /// </summary>
    HoldLevel,

    /// <summary>
    /// Use level from standard control input to set waveform level.
    /// </summary>
    UseLevelFromStdControlInput,

    /// <summary>
    /// Power device off.
    /// </summary>
    VoltageOff
}
