/*
 * Read-only description of one parameter set: its id, name, versions, timestamp, parameter count,
 * whether a restart is needed, and the user levels for loading and storing it.
 */
using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IParameterSetInformation
    { 
        ushort Id { get;}
        Version ParameterSetVersion { get; }
        Version ObjectDirectoryVersion { get; }
        ushort UserVersion { get; }

        string Name { get; }
        ulong TimeStamp { get; }
        bool RestartRequired { get; }
        ushort NumberOfParameters { get; }

        UserLevelType LoadUserLevel { get; }
        UserLevelType StoreUserLevel { get; }
    }
}
