/*
 * Turns the support export's XML data file into an HTML document using an XSL stylesheet that a
 * subclass supplies as a stream. DoWork checks for cancellation, loads the stylesheet into the
 * injected transform proxy, checks for cancellation again, and then transforms the file at
 * XmlFilePath into HtmlFilePath. Loading has to come first, because the same proxy instance is
 * loaded and then used for the transform. Any failure while loading is rewrapped as a
 * SupportFileExportException, and so are XSLT, IO and XML failures during the transform, each
 * keeping the original exception as its inner exception.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Xsl;
using Ixmeto.Common.DeviceControl.Models.SupportFile.Exceptions;
using Ixmeto.Common.Utilities.Adapters.System.Xml;
using Resource = Ixmeto.Common.DeviceControl.Resources.Translator;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Subtasks
{
    public abstract class DocumentCreationSubtask : ExportSubtask, IDocumentCreationSubtask
    {
        private readonly SupportExportDto _supportExportDto;
        private readonly IXslCompiledTransformProxy _xslCompiledTransformAdapter;

        public DocumentCreationSubtask(SupportExportDto supportExportDto, IXslCompiledTransformProxy xslCompiledTransformAdapter)
        {
            _supportExportDto = supportExportDto ?? throw new ArgumentNullException(nameof(supportExportDto));
            _xslCompiledTransformAdapter = xslCompiledTransformAdapter ?? throw new ArgumentNullException(nameof(xslCompiledTransformAdapter));
        }

        public override string Description { get; set; } = Resource.SupportFileExportDocumentDescription;

        protected override void DoWork(CancellationToken token)
        {
            // Cancellation is checked before each stage, so a cancel between loading and
            // transforming stops before any HTML is written.
            token.ThrowIfCancellationRequested();
            var xslCompiledTransformAdapter = LoadXslOrThrow();

            token.ThrowIfCancellationRequested();
            TransformToHtmlOrThrow(xslCompiledTransformAdapter);
        }

        /// <summary>
        /// The returned stream is disposed by LoadXslOrThrow after loading, so each call should
        /// hand over a fresh, readable stream.
        /// </summary>
        protected abstract Stream GetXslFileStream();

        private IXslCompiledTransformProxy LoadXslOrThrow()
        {
            try
            {
                // The stream and reader are both disposed right after Load, so Load has to read
                // the whole stylesheet before returning.
                using (var xslFileStream = GetXslFileStream())
                using (var xslReader = XmlReader.Create(xslFileStream))
                {
                    _xslCompiledTransformAdapter.Load(xslReader);
                }
            }
            catch (XsltException ex)
            {
                // This catch must stay ahead of the general Exception catch, because a more
                // specific type listed after it would never be reached.
                throw new SupportFileExportException($"Unable to create the html document. (Maybe you have an error in your xsl transformation file.) Error: {ex.Message}", ex);
            }
            catch (Exception ex)
            {
                // Covers every other loading failure, including errors thrown by the subclass's
                // GetXslFileStream.
                throw new SupportFileExportException($"Failed to create the html document. Error: {ex.Message}", ex);
            }

            // Returns the field's instance, now holding the loaded stylesheet.
            return _xslCompiledTransformAdapter;
        }

        private void TransformToHtmlOrThrow(IXslCompiledTransformProxy xsltProcessor)
        {
            // A local function that always throws, so each catch clause below ends in an exception
            // without needing its own throw statement.
            void doThrow(Exception ex) => throw new SupportFileExportException($"Unable to generate the html document in {_supportExportDto.HtmlFilePath}: {ex.Message}", ex);

            try
            {
                // Only the three exception types below are wrapped; any other type leaves this
                // method unchanged.
                xsltProcessor.Transform(_supportExportDto.XmlFilePath, _supportExportDto.HtmlFilePath);
            }
            catch (XsltException ex)
            {
                doThrow(ex);
            }
            catch (IOException ex)
            {
                doThrow(ex);
            }
            catch (XmlException ex)
            {
                doThrow(ex);
            }
        }
    }
}
