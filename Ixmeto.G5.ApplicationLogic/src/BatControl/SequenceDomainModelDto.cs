// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl
{
    using Base.System.BatControl.Enum;
    using Interfaces;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Dto (Data transfer object) holding all relevant variables of the Sequence.
    /// </summary>
    /// <inheritdoc />
    public class SequenceDomainModelDto : IElementIdentification
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public SequenceDomainModelDto()
        {
        }

        /// <inheritdoc />
        public IElementID ElementID { get; } = new ElementID();

        /// <inheritdoc />
        public Version XmlVersion { get; set; } = new Version("0.0.0.0");

        /// <inheritdoc />
        public List<IBlock> Blocks { get; set; } = new List<IBlock>();

        /// <inheritdoc />
        public List<IAction> SequenceActions { get; set; } = new List<IAction>();

        /// <inheritdoc />
        public List<IOrStopCriterion> SequenceOrStopCriteria { get; set; } = new List<IOrStopCriterion>();


        /// <summary>
        /// Starts as an empty string, so SequenceName reads as empty rather than null until
        /// something is assigned.
        /// </summary>
        private string _sequenceName = string.Empty;
        /// <inheritdoc />
        public string SequenceName
        {
            get
            {
                return _sequenceName;
            }
            // Stores the value unchanged. It is not trimmed or checked here against
            // SequenceNameMaxLength, so any length, or null, can be held.
            set
            {
                _sequenceName = value;
            }
        }
        /// <summary>
        /// Fixed at 63 when the object is built and never changed afterwards, because the field is
        /// readonly and has no setter path.
        /// </summary>
        private readonly ushort _sequenceNameMaxLength = 63;

        /// <inheritdoc />
        public ushort SequenceNameMaxLength
        {
            // Only exposes the limit; nothing in this class applies it to SequenceName.
            get { return _sequenceNameMaxLength; }
        }

        /// <inheritdoc />
        public uint Repetitions { get; set; }

        /// <inheritdoc />
        public bool ContinuousProcessing { get; set; } = true;

        /// <inheritdoc />
        public SequenceStartMode SequenceStartMode { get; set; }
    }
}
