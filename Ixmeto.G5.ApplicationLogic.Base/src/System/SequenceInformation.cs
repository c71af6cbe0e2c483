using System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Representation of the basic sequence information within a sequence file.
    /// </summary>
    public class SequenceInformation : ISequenceInformation
    {
        /// <param name="name">Name of the sequence.</param>
        /// <param name="number">Number of the sequence.</param>
        /// <param name="timeStamp">Time stamp of the sequence.</param>
        /// <param name="version">Version of the sequence.</param>
        /// <param name="waveform">Optional waveform information of the sequence.</param>
        public SequenceInformation(string name, uint number, DateTime timeStamp, Version version, Waveform? waveform = null)
        {
            // Values are stored as given, with no validation. Waveform stays null when the
            // sequence has none.
            Name = name;
            Number = number;
            TimeStamp = timeStamp;
            Version = version;
            Waveform = waveform;
        }

        /// <inheritdoc cref="ISequenceInformation.Name"/>
        public string Name { get; }

        /// <inheritdoc cref="ISequenceInformation.Number"/>
        public uint Number { get; }

        /// <inheritdoc cref="ISequenceInformation.TimeStamp"/>
        public DateTime TimeStamp { get; }

        /// <inheritdoc cref="ISequenceInformation.Version"/>
        public Version Version { get; }

        /// <inheritdoc cref="ISequenceInformation.Waveform"/>
        public Waveform? Waveform { get; }
    }
}
