using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Represents the function generator time value type.
/// </summary>
[Serializable]
public enum FuncGenTimeValueType
{
    /// <summary>
    /// The time will be noted as relative settings according to sweep time [s].
    /// </summary>
    Relative,

    /// <summary>
    /// The time will be noted as absolute setting [s].
    /// </summary>
    Absolute
}
