namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Represents an interface to build settings for a function generator sequence waveform.
/// </summary>
public interface IFuncGenSequenceSettingsBuilder
{
    /// <summary>
    /// Represents what or which sequence setting has been made.
    /// </summary>
    /// <returns>Object containing the <see cref="IFuncGenSequenceSettings"/> of the sequence.</returns>
    IFuncGenSequenceSettings Build();
}
