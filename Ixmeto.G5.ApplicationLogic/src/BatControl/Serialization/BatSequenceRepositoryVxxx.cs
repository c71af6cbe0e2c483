// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.IO;
    using System.Xml.Serialization;
    using Base.System.BatControl.Enum;
    using Interfaces;

    /// <summary>
    /// Repository to load depricated sequence versions and convert it to a valid one.
    /// This class is a "Demo" and <see cref="BatSequenceRepository">BatSequenceRepository</see>
    /// is the main implementation.<br/>
    /// <br/>
    /// The main <code>Load()</code> version is implemented in the "Parent" instance,
    /// which handles the version is sufficient.
    /// </summary>
    public class BatSequenceRepositoryVxxx : IBatSequenceRepositoryVxxx
    {
        /// <inheritdoc />
        public bool OperationSuccessful { get; private set; }

        /// <inheritdoc />
        public string OperationFailedInfo { get; private set; }

        /// <inheritdoc />
        public bool Save(string pathAndFilename, SequenceDomainModelDtoVxxx sequenceDomainModelDtoVxxx, FileMode fileMode)
        {
            // Writes nothing and always returns false after the reset.
            ResetOperationFeedback();

            return OperationSuccessful;
        }

        private void ResetOperationFeedback()
        {
            OperationSuccessful = false;
            OperationFailedInfo = string.Empty;
        }
    }
}
