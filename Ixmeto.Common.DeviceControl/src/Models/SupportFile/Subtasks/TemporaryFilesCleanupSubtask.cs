/*
 * Deletes the temporary directory of a support export, with everything inside it, if the directory
 * exists. IO and access errors are rethrown as SupportFileExportException with the folder path in
 * the message, and the cancellation token is not consulted.
 */
using System;
using System.Threading;
using Ixmeto.Common.DeviceControl.Models.SupportFile.Exceptions;
using Ixmeto.Common.Utilities.Adapters.System.IO;
using Resources = Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Subtask for cleaning up all the files in the temporary folder
    /// </summary>
    public class TemporaryFilesCleanupSubtask : ExportSubtask, ICleanupSubtask
    {
        private readonly SupportExportDto _supportExportDto;
        private readonly IDirectory _directory;
        /// <inheritdoc />
        public override string Description { get; set; } = Resources.Translator.SupportFileExportCleanUpDescription;

        public TemporaryFilesCleanupSubtask(SupportExportDto supportExportDto, IDirectory directory)
        {
            _supportExportDto = supportExportDto ?? throw new ArgumentNullException(nameof(supportExportDto));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        protected override void DoWork(CancellationToken token)
        {
            try
            {
                // A missing directory is not an error; the subtask then does nothing.
                if (_directory.Exists(_supportExportDto.TemporaryDirectoryPath))
                {
                    // recursive: true removes subdirectories and files as well; without it, a
                    // non-empty directory would make Delete throw.
                    _directory.Delete(_supportExportDto.TemporaryDirectoryPath, recursive: true);
                }
            }
            catch (System.IO.IOException ioException)
            {
                // The original exception is kept as the inner exception, so its details and stack
                // trace remain available.
                throw new SupportFileExportException("Not able to cleanup the folder " + _supportExportDto.TemporaryDirectoryPath + ": " + ioException.Message, ioException);
            }
            catch (UnauthorizedAccessException unauthorizedAccess)
            {
                throw new SupportFileExportException("Not able to cleanup the folder " + _supportExportDto.TemporaryDirectoryPath + ": " + unauthorizedAccess.Message, unauthorizedAccess);
            }
        }
    }
}
