using System.Collections.Generic;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
  /// <summary>
  /// Modes for parameter access rights;
  /// </summary>
  public static class ParameterAccessMode
  {
    /// <summary>
    /// parameter can be read and (written to or executed)
    /// </summary>
    public const string Public = "PUBLIC";
    /// <summary>
    /// parameter can be written to and executed but not read
    /// </summary>
    public const string Factory = "FACTORY";
    /// <summary>
    /// unkown access mode. When a unkown access right is found, the 'unkown access rights'-behavior of the application is used.
    /// </summary>
    public const string Unknown = "UNKNOWN";

    /// <summary>
    /// all possible mode values
    /// </summary>
    public static IEnumerable<string> Values { get { return new[] { Public, Factory, Unknown }; } }
  }
}
