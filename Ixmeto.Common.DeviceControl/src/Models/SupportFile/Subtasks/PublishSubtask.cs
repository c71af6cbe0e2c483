/*
 * Packs the temporary export data directory into a zip file in the temporary deploy directory and
 * then copies that zip to the target deploy path. Both deploy directories are created first, and
 * an existing target file is overwritten.
 */
using System;
using System.Threading;
using Ixmeto.Common.Utilities.Adapters.System.IO;
using Resources = Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    /// <summary>
    /// Subtask for zipping the export data and copying the export file to the target directory
    /// </summary>
    public class PublishSubtask : ExportSubtask, IPublishSubtask
    {
        private readonly SupportExportDto _supportExportDto;
        private readonly IFile _file;
        private readonly IDirectory _directory;
        private readonly IZipFile _zipFile;
        /// <inheritdoc />
        public override string Description { get; set; } = Resources.Translator.SupportFileExportPublishDescription;

        public PublishSubtask(SupportExportDto supportExportDto, IFile file, IDirectory directory, IZipFile zipFile)
        {
            _supportExportDto = supportExportDto ?? throw new ArgumentNullException(nameof(supportExportDto));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
        }

        /// <summary>
        /// Virtual so that directory creation can be replaced; DoWork calls it for both deploy
        /// directories before zipping.
        /// </summary>
        protected virtual void EnsureDirectory(string directory)
        {
            _directory.CreateDirectory(directory);
        }

        protected override void DoWork(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            EnsureDirectory(_supportExportDto.TemporaryDeployDirectoryPath);
            EnsureDirectory(_supportExportDto.TargetDeployDirectoryPath);
            // The zip is written to the temporary deploy path first, so a failure while zipping
            // leaves the target untouched.
            _zipFile.CreateFromDirectory(_supportExportDto.TemporaryDataDirectoryPath, _supportExportDto.TemporaryDeployFilePath);
            // A cancellation here leaves the zip in the temporary location and the target
            // unchanged.
            token.ThrowIfCancellationRequested();
            // overwrite: true replaces an earlier file at the same target path instead of failing.
            _file.Copy(_supportExportDto.TemporaryDeployFilePath, _supportExportDto.TargetDeployFilePath, overwrite: true);
        }
    }
}
