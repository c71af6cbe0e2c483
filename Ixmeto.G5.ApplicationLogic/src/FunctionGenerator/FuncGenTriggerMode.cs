using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Defines the trigger mode of the function generator function block.
/// </summary>
[Serializable]
public enum FuncGenTriggerMode
{
    /// <summary>
    /// Trigger function if voltage switched on.
    /// </summary>
    VoltageOn,

    /// <summary>
    /// Trigger function manually.
    /// </summary>
    Manual,

    /// <summary>
    /// Use high level extern signal to trigger the function generator function.
    /// </summary>
    HighLevelExtern
}
