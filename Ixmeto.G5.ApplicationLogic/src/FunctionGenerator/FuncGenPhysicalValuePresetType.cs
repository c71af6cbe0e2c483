using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Represents the function generator physical value preset type.
/// </summary>
[Serializable]
public enum FuncGenPhysicalValuePresetType
{
    /// <summary>
    /// Function will refer to a voltage.
    /// </summary>
    Voltage,

    /// <summary>
    /// Function will refer to a current.
    /// </summary>
    Current,

    /// <summary>
    /// Function will refer to a power.
    /// </summary>
    Power
}
