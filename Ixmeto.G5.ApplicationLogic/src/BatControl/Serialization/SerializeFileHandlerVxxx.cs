using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using System;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    /// <summary>
    /// Handles a XML serialisation file for a hypothetical next version of BatSequence
    /// </summary>
    public class SerializeFileHandlerVxxx : ISerializeFileHandlerVxxx
    {
        private IBatSequenceRepositoryVxxx _batSequenceRepositoryVxxx { get; }

        // Operation feedback
        public bool OperationSuccessful { get; private set; }
        public string OperationFailedInfo { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="batSequenceRepositoryVxxx"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public SerializeFileHandlerVxxx(IBatSequenceRepositoryVxxx batSequenceRepositoryVxxx)
        {
            // The repository is required even though Load and Save do not use it yet.
            _batSequenceRepositoryVxxx = batSequenceRepositoryVxxx ?? throw new ArgumentNullException(nameof(batSequenceRepositoryVxxx), $"{nameof(batSequenceRepositoryVxxx)} is null");
        }

        /// <summary>
        /// Loads a Battery sequence from file
        /// </summary>
        /// <param name="pathAndFilename"></param>
        /// <returns></returns>
        public bool Load(string pathAndFilename)
        {
            // Load only clears the feedback and always returns false; nothing is read from the
            // file.
            ResetOperationFeedback();
            return OperationSuccessful;
        }

        /// <summary>
        /// Saves a Battery sequence to file
        /// </summary>
        /// <param name="pathAndfilename"></param>
        /// <param name="sequenceDomainModelDtoVxxx"></param>
        /// <param name="overwriteExistingFile"></param>
        /// <param name="fileAlreadyExists"></param>
        /// <returns></returns>
        public bool Save(string pathAndfilename, SequenceDomainModelDtoVxxx sequenceDomainModelDtoVxxx, bool overwriteExistingFile, bool fileAlreadyExists)
        {
            // Save likewise only clears the feedback and always returns false; no file is written.
            ResetOperationFeedback();  // make sure we're fresh
            return OperationSuccessful;
        }

        #region helper

        private void ResetOperationFeedback()
        {
            OperationSuccessful = false;
            OperationFailedInfo = string.Empty;
        }
        #endregion
    }
}
