using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Enum defines the input type of the function generation (should be voltage).
/// </summary>
[Serializable]
public enum FuncGenAapInputType
{
    /// <summary>
    /// Voltage max value signal type.
    /// </summary>
    Voltage,

    /// <summary>
    /// Current max value signal type.
    /// </summary>
    Current,

    /// <summary>
    /// Power max value signal type.
    /// </summary>
    Power
}
