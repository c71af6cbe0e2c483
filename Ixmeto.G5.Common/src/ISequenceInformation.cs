/*
 * Describes a stored sequence by name, which is never null, and by number, timestamp and version;
 * the optional waveform may be null.
 */
using JetBrains.Annotations;

namespace Ixmeto.G5.Common
{
   public interface ISequenceInformation
   {
      [NotNull]
      string Name { get; }
      uint Number { get; }
      System.DateTime TimeStamp { get; }
      System.Version Version { get; }
      [CanBeNull]Waveform? Waveform { get; }
   }
}
