using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Interface used to convey messages during the deserialization of functiongenerator settings.
/// </summary>
public interface IDeserializationMessages
{
    /// <summary>
    /// Messages to the user if a parsing error occurs, e.g. file wrong, could not create settings.
    /// </summary>
    List<string> ParseMessages { get; }

    /// <summary>
    /// Messages to the user if settings had to be changed, as the settings were invalid.
    /// </summary>
    List<string> ChangeMessages { get; }

    /// <summary>
    /// Messages to the user if content of the file does not fit the content of the system, e.g. G5 with two main boards gets settings file from G5 with 1 mainboard in the system.
    /// </summary>
    List<string> MissingMessages { get; }

    /// <summary>
    /// A summary of the problems with the processed file, e.g. xy problems were found and corrected.
    /// </summary>
    string ResultMessage { get; set; }

    /// <summary>
    /// Clears all messages.
    /// </summary>
    void Clear();
}
