namespace Ixmeto.G5.ApplicationLogic.SolarArraySimulation;

/// <summary>
/// Defines the error codes of the solar array simulation.
/// </summary>
public enum SasErrorCode
{
    /// <summary>
    /// No error.
    /// </summary>
    None = 0,

    /// <summary>
    /// Invalid header version.
    /// </summary>
    InvalidHeaderVersion = -1,

    /// <summary>
    /// Invalid header extension version.
    /// </summary>
    InvalidHeaderExtensionVersion = -2,

    /// <summary>
    /// Unknown math model.
    /// </summary>
    UnknownMathModel = -3,

    /// <summary>
    /// Unknown cell technology.
    /// </summary>
    UnknownCellTechnology = -4,

    /// <summary>
    /// Error while creating the curve.
    /// </summary>
    CreateCurveMaxError = -5,

    /// <summary>
    /// Create was called with a null parameter.
    /// </summary>
    CreateWithNullParam = -6,

    /// <summary>
    /// Communication problem.
    /// </summary>
    CommunicationProblem = -99
}
