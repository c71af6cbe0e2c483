// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    using System.IO;
    using System.Xml.Serialization;
    using Interfaces;
    using Base.System.BatControl.Logging;
    using Ixmeto.Common.Logging;
    using Ixmeto.G5.Resources.Resources;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The repository to save and load the BatterySequence.
    /// </summary>
    public class BatSequenceRepository : IBatSequenceRepository
    {
        /// <summary>
        /// Taken once per repository from the shared BatControl domain-model logging instance.
        /// </summary>
        private readonly ILogging _logger = BatControlDomainModelLogging.Instance.AssemblyLogger;

        /// <inheritdoc />
        public bool OperationSuccessful { get; private set; }

        /// <inheritdoc />
        public string OperationFailedInfo { get; private set; }

        /// <inheritdoc />
        public SequenceDomainModelXmlStructureDto? LoadedSequenceDomainModelXmlStructureDto { get; private set; }

        /// <summary>
        /// Load a battery sequence from file.
        /// </summary>
        ///<inheritdoc />
        public bool Load(string pathAndFilename, FileMode fileMode)
        {
            // Clears the result of any earlier Load or Save, so OperationSuccessful and
            // OperationFailedInfo describe only this call.
            // LoadedSequenceDomainModelXmlStructureDto is not cleared, so after a failed Load it
            // still holds the last successful result. Check the return value first.
            ResetOperationFeedback();

            try
            {
                // Enum names that do not match, or malformed XML, make Deserialize throw
                // InvalidOperationException. That is caught by the general handler below.
                XmlSerializer serializer = new XmlSerializer(typeof(SequenceDomainModelXmlStructureDto));
                // The caller's FileMode is passed straight to File.Open. FileMode.Open fails on a
                // missing file with an IOException that is not a lock error, so it reaches the
                // general handler.
                using (FileStream fs = File.Open(pathAndFilename, fileMode))
                {
                    // deserialize using serializer
                    LoadedSequenceDomainModelXmlStructureDto =
                        (SequenceDomainModelXmlStructureDto) serializer.Deserialize(fs);
                    // At least a skript could be loaded. Detail check of plausibility will be done elswere.
                    OperationSuccessful = true;
                }
            }
            catch (IOException ex) when (IsFileLocked(ex))
            {
                // If File is used by another process IOEx with HRESULT= 0x80070020 is returned 
                OperationFailedInfo += $"{StringResources.FileInUseText} {pathAndFilename} fileMode: {fileMode}";
                // Because of the exception filter, only sharing or lock violations (see
                // IsFileLocked) reach this warning path. Other IOExceptions fall through to the
                // next catch.
                _logger.LogWarning(OperationFailedInfo);
            }
            catch (System.Exception ex)
            {
                // Handles every failure other than a lock. The exception is logged with its
                // message, and OperationSuccessful stays false.
                _logger.LogError("Failed to save battery sequence to file: " + ex.Message, ex);
                // OperationFailedInfo was reset to empty, so after this line it holds just the
                // resource text and a trailing space.
                OperationFailedInfo += string.Format(StringResources.BatterySequenceSaveErrorText + " ");
            }

            // True only if Deserialize returned without throwing.
            return OperationSuccessful;
        }

        /// <inheritdoc />
        public bool Save(string pathAndFilename, SequenceDomainModelXmlStructureDto sequenceDomainModelDto, FileMode fileMode)
        {
            // Resets the feedback so a failure message from an earlier call cannot carry over.
            ResetOperationFeedback();

            try
            {
                // The using block closes the stream even when Serialize throws. Any bytes already
                // written stay in the file.
                using (FileStream fs = new FileStream(pathAndFilename, fileMode))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SequenceDomainModelXmlStructureDto));
                    // serialize object
                    serializer.Serialize(fs, sequenceDomainModelDto);
                    // Reached only after Serialize completes, so a partial write still returns
                    // false.
                    OperationSuccessful = true;
                }
            }
            catch (IOException ex) when (IsFileLocked(ex))
            {
                // If File is used by another process IOEx with HRESULT= 0x80070020 is returned 
                OperationFailedInfo += $"{StringResources.FileInUseText} {pathAndFilename} fileMode: {fileMode}";
                // Only reached for sharing or lock violations. The message names the path and the
                // FileMode.
                _logger.LogWarning(OperationFailedInfo);
            }
            catch (System.Exception ex)
            {
                // Handles any other failure, such as a missing directory or access denied, by
                // logging it as an error with the exception.
                _logger.LogError("Failed to save battery sequence to file: " + ex.Message, ex);
                OperationFailedInfo += string.Format(StringResources.BatterySequenceSaveErrorText + " ");
            }
            // True only when the whole object was serialized.
            return OperationSuccessful;
        }

        /// <summary>
        /// Masking the HRESULT with (1 &lt;&lt; 16) - 1, which is 0xFFFF, keeps the Win32 error
        /// code. For example, 0x80070020 &amp; 0xFFFF = 32, a sharing violation, and 33 is a lock
        /// violation. Both count as a locked file.
        /// </summary>
        private bool IsFileLocked(System.Exception ex)
        {
            int errorCode = Marshal.GetHRForException(ex) & ((1 << 16) - 1);
            return errorCode == 32 || errorCode == 33;
        }

        /// <summary>
        /// Called first in Load and Save, so each result reflects one operation only.
        /// </summary>
        private void ResetOperationFeedback()
        {
            OperationSuccessful = false;
            OperationFailedInfo = string.Empty;
        }
    }
}
