/*
 * Immutable snapshot of one stored parameter set as ParameterSetDirectory reads it, holding each
 * constructor argument unchanged in a get-only property.
 */
using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device;

/// <summary>
/// Provides information about a parameter set.
/// </summary>
public class ParameterSetInformation : IParameterSetInformation
{
    public ParameterSetInformation(ushort id, string name, Version version, ulong timeStamp, ushort numberOfParameters, Version objectDirectoryVersion, ushort userVersion, UserLevelType loadUserLevel, UserLevelType storeUserLevel, bool restartRequired)
    {
        Id = id;
        Name = name;
        // The version argument is exposed as ParameterSetVersion, which keeps it apart from
        // ObjectDirectoryVersion.
        this.ParameterSetVersion = version;
        TimeStamp = timeStamp;
        NumberOfParameters = numberOfParameters;
        ObjectDirectoryVersion = objectDirectoryVersion;
        UserVersion = userVersion;
        LoadUserLevel = loadUserLevel;
        StoreUserLevel = storeUserLevel;
        RestartRequired = restartRequired;
    }

    public ushort Id { get; }

    public Version ParameterSetVersion { get; }

    public Version ObjectDirectoryVersion { get; }

    public ushort UserVersion { get; }

    public string Name { get; }

    /// <summary>
    /// Raw value taken from the device; no unit or epoch conversion is applied.
    /// </summary>
    public ulong TimeStamp { get; }

    /// <summary>
    /// ParameterSetDirectory fills this from the set's load-at-power-up flag.
    /// </summary>
    public bool RestartRequired { get; }

    public ushort NumberOfParameters { get; }

    public UserLevelType LoadUserLevel { get; }

    public UserLevelType StoreUserLevel { get; }
}
