/*
 * Loads battery sequences from XML files, saves them to XML files, and reads the version of a file
 * without loading it. Load and Save pass the path to the injected repository and convert between
 * its XML structure and the domain DTO with the injected converter, while GetVersion scans the
 * file text itself. Each public method first clears OperationSuccessful and OperationFailedInfo,
 * so these describe only the latest call. Failures are reported through them and the logger
 * instead of being thrown; exceptions from the repository or converter calls are not caught,
 * however.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Logging;
using Ixmeto.G5.Resources.Resources;
using System;
using System.IO;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    public class SerializeFileHandler : ISerializeFileHandler
    {
        /// <summary>
        /// Holds the XML structure made by the last Save; only Save writes and reads it.
        /// </summary>
        private SequenceDomainModelXmlStructureDto _sequenceDomainModelXmlStructureDto;

        private IBatSequenceRepository _batSequenceRepository { get; }
        private ISequenceDomainModelDtoConverter _sequenceDomainModelDtoConverter { get; }

        // Operation feedback
        public bool OperationSuccessful { get; private set; }
        public string OperationFailedInfo { get; private set; }

        /// <summary>
        /// Set only after a successful Load; a failed Load leaves the model from an earlier
        /// successful Load in place.
        /// </summary>
        public SequenceDomainModelDto LoadedSequenceDomainModelDto { get; private set; }

        private readonly Ixmeto.Common.Logging.ILogging _logger = BatControlDomainModelLogging.Instance.AssemblyLogger;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="batSequenceRepository"></param>
        /// <param name="sequenceDomainModelDtoConverter"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public SerializeFileHandler(IBatSequenceRepository batSequenceRepository, ISequenceDomainModelDtoConverter sequenceDomainModelDtoConverter)
        {
            _batSequenceRepository = batSequenceRepository ?? throw new ArgumentNullException(nameof(batSequenceRepository), $"{nameof(batSequenceRepository)} is null");
            _sequenceDomainModelDtoConverter = sequenceDomainModelDtoConverter ?? throw new ArgumentNullException(nameof(sequenceDomainModelDtoConverter), $"{nameof(sequenceDomainModelDtoConverter)} is null");
        }

        /// <summary>
        /// Loads a Battery sequence from file
        /// </summary>
        /// <param name="pathAndFilename"></param>
        /// <returns></returns>
        public bool Load(string pathAndFilename)
        {
            ResetOperationFeedback();

            try
            {
                // File.Exists returns false both for a missing file and for a path it cannot
                // check, so both cases end here with the not-exists message and a false result.
                if (!File.Exists(pathAndFilename))
                {
                    OperationFailedInfo += string.Format(StringResources.FailedReadingBatterySequenceFromFileFileNotExists) + $" pathAndFilename {pathAndFilename} ";
                    return OperationSuccessful;
                }
            }
            catch (Exception exception)
            {
                // An exception here is only recorded and logged; the method still goes on to the
                // repository Load.
                OperationFailedInfo += string.Format(StringResources.FailedReadingBatterySequenceFromFilePathAccessFailed) + $" pathAndFilename {pathAndFilename} ";
                var logging = $"{OperationFailedInfo}  exception.Message: {exception.Message}";
                _logger.LogError(logging, exception);
            }

            // The repository's own result becomes the result of Load. Its OperationFailedInfo is
            // not copied here, unlike in Save.
            OperationSuccessful = _batSequenceRepository.Load(pathAndFilename, FileMode.Open);

            if (OperationSuccessful)
            {
                // Conversion runs only after a successful repository load and reads the structure
                // the repository kept. An exception from ConvertToDomain, such as one from a
                // malformed version string, propagates out of Load.
                LoadedSequenceDomainModelDto = _sequenceDomainModelDtoConverter.ConvertToDomain(_batSequenceRepository.LoadedSequenceDomainModelXmlStructureDto);
            }

            return OperationSuccessful;
        }

        /// <summary>
        /// Checks if provided file path is valid, and if file contains XML version block and reads out version value if available.
        /// Method does not determine if it is part of a serialisation/deserialisation attempt but solely reads out the file Version.
        /// </summary>
        /// <param name="pathAndFilename"></param>
        /// <returns></returns>
        public SerializeFileVersionInfo GetVersion(string pathAndFilename)
        {
            ResetOperationFeedback();
            var versionInfo = new SerializeFileVersionInfo();

            try
            {
                // ReadAllLines raises the path and file errors handled by the catch blocks below;
                // a failure while reading leaves versionInfo at its defaults.
                var sequenceFromFileXml = File.ReadAllLines(pathAndFilename);
                // Find Version block and cache
                var startTag = "<Version>";
                var endTag = "</Version>";
                var sequenceVersionBlock = string.Empty;
                bool foundStart = false;
                bool foundEnd = false;

                // The version must sit on one line that holds both tags. Once a line contains just
                // one of the tags, the outer condition turns false and the later lines are
                // skipped. As a result, "<Version>" and "</Version>" on separate lines end with
                // VersionAvailableInFile still false.
                foreach (var line in sequenceFromFileXml)
                {
                    // if nothing was found line for line
                    if (!foundStart && !foundEnd)
                    {
                        if (line.Contains(startTag))
                        {
                            foundStart = true;
                        }

                        if (line.Contains(endTag))
                        {
                            foundEnd = true;
                        }

                        if (foundStart & foundEnd)
                        {
                            sequenceVersionBlock = line;
                            break;
                        }
                    }
                }

                //// assume found complete. vxxx has no start and end tag handling
                if (foundEnd & foundStart)
                {
                    // Without both tags none of this runs: FoundVersion stays equal to
                    // UninitializedVersion, all flags stay false, OperationSuccessful stays false
                    // and OperationFailedInfo stays empty.
                    versionInfo.VersionAvailableInFile = true;

                    // we found something extract the version from the line
                    int startIndex = -2;
                    int endIndex = -2;
                    int startVersion = -2;
                    int lengthVersion = -2;
                    string versionString = string.Empty;

                    versionInfo.GetFileVersionOperationSuccessful = false;

                    //check if latest version
                    var modelInstance = new SequenceDomainModelDto();
                    // The latest version is whatever a freshly created SequenceDomainModelDto
                    // carries, turned into text the same way ConvertToXml writes it, and it is
                    // searched for anywhere in the line.
                    var latestVersion = modelInstance.XmlVersion.ToString();
                    if (sequenceVersionBlock.Contains(latestVersion))
                    {
                        // On a match, FoundVersion is taken from the model instance instead of
                        // being parsed from the line.
                        versionInfo.IsLatestVersion = true;
                        versionInfo.FoundVersion = modelInstance.XmlVersion;
                    }
                    else
                    {
                        //start end tags preselect
                        startIndex = sequenceVersionBlock.IndexOf(startTag);
                        endIndex = sequenceVersionBlock.IndexOf(endTag);

                        // IndexOf returns -1 for a missing tag. Both tags were seen on this line
                        // during the scan, so the guard normally passes, and IsLatestVersion stays
                        // false on this path.
                        if (startIndex >= 0 && endIndex >= 0)
                        {
                            // Calculate the starting position of the number and its length
                            startVersion = startIndex + startTag.Length;
                            lengthVersion = endIndex - startVersion;
                            versionString = sequenceVersionBlock.Substring(startVersion, lengthVersion);
                            // new Version throws on text that is not a version; the general catch
                            // below then records the failure, although VersionAvailableInFile is
                            // already true.
                            versionInfo.FoundVersion = new Version(versionString);
                        }
                    }

                    OperationSuccessful = true;
                    versionInfo.GetFileVersionOperationSuccessful = OperationSuccessful;
                }
            }
            catch (ArgumentNullException argumentNullException)
            {
                // A null path raises ArgumentNullException; an empty or blank path raises
                // ArgumentException instead, which only the final catch handles.
                OperationFailedInfo += string.Format($"Method '{nameof(GetVersion)}' caught an '{nameof(ArgumentNullException)}' parameter '{nameof(pathAndFilename)}' might be null");
                _logger.LogError(OperationFailedInfo, argumentNullException);
            }
            catch (PathTooLongException pathTooLongException)
            {
                // PathTooLongException, DirectoryNotFoundException and FileNotFoundException all
                // derive from IOException, so their catch blocks must stay above the IOException
                // one; the compiler rejects the reverse order.
                OperationFailedInfo = (OperationFailedInfo + $"Method '{nameof(GetVersion)}' caught an '{nameof(PathTooLongException)}' parameter '{nameof(pathAndFilename)}': '{pathAndFilename}' path, filename or both are too long. Length: '{pathAndFilename.Length}'");
                _logger.LogError(OperationFailedInfo, pathTooLongException);
            }
            catch (DirectoryNotFoundException directoryNotFoundException)
            {
                OperationFailedInfo = (OperationFailedInfo + $"Method '{nameof(GetVersion)}' caught an '{nameof(DirectoryNotFoundException)}' parameter '{nameof(pathAndFilename)}': '{pathAndFilename}'");
                _logger.LogError(OperationFailedInfo, directoryNotFoundException);
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                OperationFailedInfo = (OperationFailedInfo + $"Method '{nameof(GetVersion)}' caught an '{nameof(FileNotFoundException)}' parameter '{nameof(pathAndFilename)}': '{pathAndFilename}' this path was not found");
                _logger.LogError(OperationFailedInfo, fileNotFoundException);
            }
            catch (IOException ioEx)
            {
                OperationFailedInfo = (OperationFailedInfo + $"Method '{nameof(GetVersion)}' caught an '{nameof(IOException)}' parameter '{nameof(pathAndFilename)}': '{pathAndFilename}' error during opening the file");
                _logger.LogError(OperationFailedInfo, ioEx);
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                OperationFailedInfo = (OperationFailedInfo + $"Method '{nameof(GetVersion)}' caught an '{nameof(IOException)}' parameter '{nameof(pathAndFilename)}': '{pathAndFilename}' file might be readonly, file might be directory or calling SW does not have access rights or file operating system not supported");
                _logger.LogError(OperationFailedInfo, unauthorizedAccessException);
            }
            catch (NotSupportedException notSupportedException)
            {
                OperationFailedInfo = (OperationFailedInfo + $"Method '{nameof(GetVersion)}' caught an '{nameof(NotSupportedException)}' parameter '{nameof(pathAndFilename)}': '{pathAndFilename}' path has a invalid format");
                _logger.LogError(OperationFailedInfo, notSupportedException);
            }
            catch (System.Security.SecurityException securityException)
            {
                OperationFailedInfo = (OperationFailedInfo + $"Method '{nameof(GetVersion)}' caught an '{nameof(System.Security.SecurityException)}' parameter '{nameof(pathAndFilename)}': '{pathAndFilename}' SW does not have the access rights to the file");
                _logger.LogError(OperationFailedInfo, securityException);
            }
            catch (Exception exception)
            {
                // Catches everything not handled above, including ArgumentException for an empty
                // path and the exception from new Version on unparsable text.
                OperationFailedInfo += string.Format($"Method '{nameof(GetVersion)}' caught an '{nameof(Exception)}' parameter '{nameof(pathAndFilename)}' might be null");
                _logger.LogError(OperationFailedInfo, exception);
            }

            // Also returned after any caught exception, so callers check
            // GetFileVersionOperationSuccessful or OperationSuccessful rather than expecting a
            // throw.
            return versionInfo;
        }

        /// <summary>
        /// Saves a Battery sequence to file
        /// </summary>
        /// <param name="pathAndFilename"></param>
        /// <param name="sequenceDomainModelDto"></param>
        /// <param name="overwriteExistingFile"></param>
        /// <param name="fileAlreadyExists"></param>
        /// <returns></returns>
        public bool Save(string pathAndFilename, SequenceDomainModelDto sequenceDomainModelDto, bool overwriteExistingFile, bool fileAlreadyExists)
        {
            ResetOperationFeedback();  // make sure we're fresh

            string pathOnly = string.Empty;
            try
            {
                // Extract the directory path from the full file path
                pathOnly = Path.GetDirectoryName(pathAndFilename);

                // A missing directory is created so the repository can write into it. A failure
                // here, such as a bare file name whose empty directory part cannot be created, is
                // appended and logged, but the conversion and save still run.
                if (!Directory.Exists(pathOnly))
                {
                    Directory.CreateDirectory(pathOnly);
                }
            }
            catch (Exception exception)
            {
                OperationFailedInfo += string.Format(StringResources.FailedWritingBatterySequenceToFileNoFolderAccess) + $" path: '{pathOnly}'";
                var logging = $"{OperationFailedInfo} pathAndFilename '{pathAndFilename}' exception.Message: {exception.Message}";
                _logger.LogError(logging, exception);
            }

            // Conversion happens before the overwrite check, so it runs, and can throw, even when
            // the save is refused below.
            _sequenceDomainModelXmlStructureDto = _sequenceDomainModelDtoConverter.ConvertToXml(sequenceDomainModelDto);

            // !("Overwrite not allowed" & "file exists") or "Overwrite allowed" = save method call allowed
            // Case 1 "Save As" and file already exists => popup window asking to overwrite
            if (fileAlreadyExists & overwriteExistingFile)
            {
                // fileAlreadyExists comes from the caller and is not checked against the disk. The
                // three conditions split the four flag combinations: an existing file with
                // overwrite allowed is saved here, a new file is saved below whatever
                // overwriteExistingFile says, and an existing file without overwrite only records
                // a refusal.
                OperationSuccessful = _batSequenceRepository.Save(pathAndFilename, _sequenceDomainModelXmlStructureDto, FileMode.OpenOrCreate);
                if (!OperationSuccessful)
                {
                    // On failure, the repository's own message is appended after any directory
                    // message recorded above.
                    OperationFailedInfo += _batSequenceRepository.OperationFailedInfo;
                }
            }

            // Case 2 "Save As" (ctrl-A>Save) never saved before (path = null) or "Save" (i.e. after first save...)
            if (!fileAlreadyExists)
            {
                OperationSuccessful = _batSequenceRepository.Save(pathAndFilename, _sequenceDomainModelXmlStructureDto, FileMode.OpenOrCreate);
                if (!OperationSuccessful)
                {
                    OperationFailedInfo += _batSequenceRepository.OperationFailedInfo;
                }
            }

            // Overwrite not allowed condition
            if (!overwriteExistingFile & fileAlreadyExists)
            {
                // Assignment rather than +=, so a directory error recorded above is replaced by
                // this message; OperationSuccessful stays false from the reset.
                OperationFailedInfo = $"{nameof(IBatSequenceRepository)}.{nameof(Save)} not allowed because file already exists and is not allowed to overwrite. Details pathAndFilename: '{pathAndFilename}'";
            }

            return OperationSuccessful;
        }


        #region helper
        
        /// <summary>
        /// Called first in every public method, so feedback from a previous call never mixes with
        /// the current one.
        /// </summary>
        private void ResetOperationFeedback()
        {
            OperationSuccessful = false;
            OperationFailedInfo = string.Empty;
        }
        #endregion
    }
}
