/*
 * Immutable record of one stored configuration's id, name and timestamp; GetActualConfiguration
 * builds it with a timestamp of 0 when none is read.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    public class CanMpConfigurationInformation : ICanMpConfigurationInformation
    {
        public CanMpConfigurationInformation(UInt16 id, string name, ulong timeStamp)
        {
            Id = id;
            Name = name;
            TimeStamp = timeStamp;
        }

        public UInt16 Id { get; }

        public string Name { get; }

        public ulong TimeStamp { get; }
    }
}
