/*
 * Copies the host application's log files into the temporary logs directory of a support export
 * and records each copy as a log file attachment. The main log file path comes from the logging
 * configuration, and every file in its folder whose path matches a pattern built from its base
 * name and extension is taken, which includes rotated files. After each copy, a reference relative
 * to the logs directory name is added to CommonAttachments. The token is checked before each file,
 * so a cancellation keeps the files copied so far and their attachment entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities.Adapters.System.IO;
using Resources = Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    public class LogfileSubtask : ExportSubtask, ILogfilesSubtask
    {
        /// <summary>
        /// Supplies LogFile, the path of the main log file, which defines where and what to search.
        /// </summary>
        private readonly ILoggingFileConfiguration _loggerConfiguration;
        private readonly SupportExportDto _supportExportDto;
        private readonly ICommonSupportInformation _supportInformation;
        private IDirectory _directory;
        private IFile _file;

        /// <inheritdoc />
        public override string Description { get; set; } = Resources.Translator.SupportFileExportLogFilesDescription;

        /// <summary>
        /// Only the configuration object is kept from the wrapper; both the wrapper and its
        /// LoggingFileConfiguration must be non-null.
        /// </summary>
        public LogfileSubtask(
            SupportExportDto supportExportDto, ICommonSupportInformation supportInformation,
            ILoggingMultipleInstancesConfiguratorWrapper logConfigWrapper, IDirectory directory, IFile file)
        {
            if (logConfigWrapper == null)
            {
                throw new ArgumentNullException(nameof(logConfigWrapper));
            }

            if (logConfigWrapper.LoggingFileConfiguration == null)
            {
                throw new ArgumentException(
                    $"Property '{nameof(logConfigWrapper.LoggingFileConfiguration)}' of argument '{nameof(logConfigWrapper)}' may not be null.");
            }

            _supportExportDto = supportExportDto ?? throw new ArgumentNullException(nameof(supportExportDto));
            _supportInformation = supportInformation ?? throw new ArgumentNullException(nameof(supportInformation));
            _loggerConfiguration = logConfigWrapper.LoggingFileConfiguration;
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        protected override void DoWork(CancellationToken token)
        {
            // The target directory is created before any copy, even when no log files are found.
            _directory.CreateDirectory(_supportExportDto.TemporaryLogsDirectoryPath);
            var logFilePaths = GetAllLogFilePaths();
            foreach (var logFileSourcePath in logFilePaths)
            {
                token.ThrowIfCancellationRequested();
                var logFileName = Path.GetFileName(logFileSourcePath);
                _file.Copy(logFileSourcePath, Path.Combine(_supportExportDto.TemporaryLogsDirectoryPath, logFileName));
                // The attachment records LogsDirectoryName plus the file name, a path relative to
                // the export rather than the temporary location.
                _supportInformation.CommonAttachments.AddLogFile(Path.Combine(_supportExportDto.LogsDirectoryName, logFileName));
            }
        }

        /// <summary>
        /// Get the paths to all logging files for the hostcontrol application
        /// </summary>
        protected virtual IEnumerable<string> GetAllLogFilePaths()
        {
            // Without a configured log file, nothing is collected and DoWork copies nothing.
            if (string.IsNullOrEmpty(_loggerConfiguration.LogFile))
            {
                return Enumerable.Empty<string>();
            }
            // For a configured path Logs\App.log, this yields folder Logs, name App and extension
            // .log, giving the pattern App(\.?\d+)*.log.
            var basicLogPath = _loggerConfiguration.LogFile;
            var folderPath = Path.GetDirectoryName(basicLogPath);
            var logFileName = Path.GetFileNameWithoutExtension(basicLogPath);
            var extension = Path.GetExtension(basicLogPath);

            // Regular expression for the file name with history extension: e.g.
            // IxmetoBase-2018-12-18.log matches  /IxmetoBase(\.?\d+)*-2018-12-18\.log/ 
            // IxmetoBase-2018-12-18.log.2 matches  /IxmetoBase(\.?\d+)*-2018-12-18\.log/ 
            // IxmetoBase-2018-12-18.log.16 matches /IxmetoBase(\.?\d+)*-2018-12-18\.log/ 

            // IxmetoBase.log matches               /IxmetoBase(\.?\d+)*.log/ 
            // IxmetoBase.log.8 matches             /IxmetoBase(\.?\d+)*.log/
            // IxmetoBase.log.16 matches            /IxmetoBase(\.?\d+)*.log/
            // IxmetoBase.log.99 matches            /IxmetoBase(\.?\d+)*.log/
            string pattern = $@"{logFileName}(\.?\d+)*{extension}";
            // IsMatch is not anchored and is tested against each full path returned by GetFiles,
            // so App.log.2 matches through its App.log part; the Where filter is deferred and runs
            // when DoWork enumerates the result.
            var searchTerm = new Regex(pattern);
            var filePaths = _directory.GetFiles(folderPath).Where(f => searchTerm.IsMatch(f));
            return filePaths;
        }

    }
}
