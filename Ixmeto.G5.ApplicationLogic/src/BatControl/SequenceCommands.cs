// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl
{
    using Base.System.BatControl.Enum;
    using Interfaces;
    using Base.System.BatControl.Logging;
    using Ixmeto.Common.Logging;
    using System;

    /// <inheritdoc />
    public class SequenceCommands : ISequenceCommands
    {
        /// <summary>
        /// Get-only with no assignment in this class, so it holds the default value of
        /// SequenceState.
        /// </summary>
        public SequenceState SequenceState { get; }

        public void StartSequence()
        {
            throw new NotImplementedException();
        }

        public void StopSequence()
        {
            throw new NotImplementedException();
        }

        public void PauseSequence()
        {
            throw new NotImplementedException();
        }

        public void ResumeSequence()
        {
            throw new NotImplementedException();
        }
    }
}
