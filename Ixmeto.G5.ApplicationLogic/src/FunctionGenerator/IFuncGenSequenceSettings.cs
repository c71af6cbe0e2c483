using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Represents an interface to set all sequence properties of a function generator waveform.
/// </summary>
public interface IFuncGenSequenceSettings
{
    /// <summary>
    /// Flag if function generator feature is selected to operate instead of the standard operation.
    /// </summary>
    bool GeneralEnable { get; }

    /// <summary>
    /// Represents the chosen trigger mode for the sequence operation.
    /// </summary>
    FuncGenTriggerMode FuncGenTriggerMode { get; }

    /// <summary>
    /// Represents the chosen behavior after the sequence has been processed.
    /// </summary>
    FunctionGeneratorSequenceFinishBehaviour FuncGenFinishedBehaviour { get; }

    /// <summary>
    /// Represents the number of repetitions for the function block.
    /// </summary>
    uint FunctionBlockRepetitions { get; }

    /// <summary>
    /// Represents the delay between each sweep. Relevant only if sweep is enabled.
    /// </summary>
    float DelayBetweenSweeps { get; }

    /// <summary>
    /// Represents all block settings. At least 1 up to 25 blocks = sequence.
    /// </summary>
    FuncGenBlockSettings FuncGenBlockSettings { get; }
}
