/*
 * Writes the support information object as an XML file into the temporary data directory. DoWork
 * checks the token once, creates the directory, builds a serializer for the object's runtime type
 * and streams the object into a newly created file at XmlFilePath. Serialization, security and IO
 * errors are rethrown as SupportFileExportException naming the temporary folder. The directory
 * step, the serializer and the file stream come from virtual methods, so each can be replaced.
 */
using System;
using System.IO;
using Ixmeto.Common.DeviceControl.Models.SupportFile.Exceptions;
using Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization;
using Ixmeto.Common.Utilities.Adapters.System.IO;
using Ixmeto.Common.Utilities.Adapters.System.Xml;
using Resources = Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Subtask for serializing an object to xml file
    /// </summary>
    public class XmlSerializationSubtask : ExportSubtask, IXmlSerializationSubtask
    {
        private readonly SupportExportDto _supportExportDto;
        private readonly ICommonSupportInformation _serializableData;
        private readonly IDirectory _directory;
        /// <inheritdoc />
        public override string Description { get; set; } = Resources.Translator.SupportFileExportXmlSerializationDescription;

        public XmlSerializationSubtask(SupportExportDto supportExportDto, ICommonSupportInformation serializableData, IDirectory directory)
        {
            _supportExportDto = supportExportDto ?? throw new ArgumentNullException(nameof(supportExportDto));
            _serializableData = serializableData ?? throw new ArgumentNullException(nameof(serializableData));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        protected override void DoWork(System.Threading.CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            // Read before the try so that every error message can name the folder.
            var temporaryFolder = _supportExportDto.TemporaryDataDirectoryPath;
            try
            {
                EnsureDirectory(temporaryFolder);
                // GetType returns the runtime type, so members declared on the concrete class are
                // serialized as well, not only those of the interface.
                IXmlSerializerProxy serializer = CreateXmlSerializer(_serializableData.GetType());
                // The using block closes the file even when Serialize throws.
                using (Stream fileStream = CreateXmlFileStream())
                {
                    serializer.Serialize(fileStream, _serializableData);
                }
            }
            catch (InvalidOperationException exception)
            {
                // XmlSerializer reports serialization failures as InvalidOperationException; these
                // are wrapped here, with the original kept as the inner exception.
                throw new SupportFileExportException("Unable to export data to " + temporaryFolder + ": " + exception.Message, exception);
            }
            catch (System.Security.SecurityException securityException)
            {
                throw new SupportFileExportException("Unable to export data to " + temporaryFolder + ": " + securityException.Message, securityException);
            }
            catch (IOException exception)
            {
                throw new SupportFileExportException("Unable to export data to " + temporaryFolder + ": " + exception.Message, exception);
            }
        }

        protected virtual void EnsureDirectory(string temporaryFolder)
        {
            _directory.CreateDirectory(temporaryFolder);
        }

        protected virtual IXmlSerializerProxy CreateXmlSerializer(Type type)
        {
            return new XmlSerializerProxy(new System.Xml.Serialization.XmlSerializer(type));
        }

        protected virtual Stream CreateXmlFileStream()
        {
            // FileMode.Create replaces an existing file at XmlFilePath instead of appending to it.
            return new FileStream(_supportExportDto.XmlFilePath, FileMode.Create);
        }
    }
}
