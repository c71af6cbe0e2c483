/*
 * Reads and writes parameter files as XML whose root is Parameterfile, holding header values, a
 * Boards section of board index ranges and versions, and Parameter elements that each have
 * Subindex children. Load parses with XDocument into a new Parameterfile and gathers parse
 * problems into one error message instead of failing, while XmlException is logged and rethrown.
 * Save builds the file with XmlDocument in the order header, boards, parameters, and the reader
 * depends on that order because it finds values by first descendant. The instance Save can split a
 * file by ParameterAccessType into public and factory files named from the board's
 * ParameterfileRelatedData. GetBoardsVersion is a lighter read that only collects board versions.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ixmeto.Common.DeviceControl.Extensions;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Gridfile;
using Ixmeto.Common.DeviceControl.Models.ParametersFile;
using Ixmeto.Common.DeviceControl.Resources;
using Ch.Ixmeto.Common.Extensions;
using static Ch.Ixmeto.Common.LocalizationSettingsBase;

namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
    /// <summary>
    /// Serializes Parameterfile to Xml format and vice versa.
    /// </summary>
    public class ParameterfileXmlSerializer : IParameterfileManager
    {
        #region private members
        /// <summary>
        /// Shared logger for the static load paths; XmlException details are written here before
        /// the exception is rethrown.
        /// </summary>
        private static Logging.ILogging Log = new Logging.LoggingProvider().GetLogger("Ixmeto.Common.DeviceControl");
        /// <summary>
        /// Culture captured once at type initialization and used to convert the header Date back
        /// from text; the writing side uses FileIOCultureInfo directly.
        /// </summary>
        private static readonly CultureInfo FileIoCulture = FileIOCultureInfo;
        #endregion

        #region public constructors (and destructors)
        /// <summary>
        /// Keeps callers from creating an instance without a board, since the instance save paths
        /// read Board for the public and factory file names.
        /// </summary>
        private ParameterfileXmlSerializer()
        { 
        }

        public ParameterfileXmlSerializer(IBoard board)
        {
            Board = board;
        }
        #endregion

        #region private properties
        /// <summary>
        /// Source of the default public and factory file names, read only by the Public, Factory
        /// and Both save options; if it is null, those options end in a caught exception and Save
        /// returns false.
        /// </summary>
        private IBoard Board { get; }
        #endregion

        #region public methods
        /// <summary>
        /// Explicit interface member that forwards to the static Load, so interface callers and
        /// static callers share one parsing path.
        /// </summary>
        Parameterfile IParameterfileManager.Load(FileSystemInfo fileInfo, out string errorMessage)
        {
            return Load(fileInfo, out errorMessage);
        }

        /// <summary>
        /// Returns false instead of throwing: every exception, including the one raised for an
        /// unknown option, is swallowed by the catch below.
        /// </summary>
        public bool Save(Parameterfile parameterfile, EParameterSaveOption parameterSaveOption)
        {
            bool result = true;
            try
            {
                switch (parameterSaveOption)//NOSONAR
                {
                    case EParameterSaveOption.Normal:
                        Save(parameterfile);
                        break;
                    case EParameterSaveOption.Public:
                        Save(CreatePublicParameterfile(parameterfile));
                        break;
                    case EParameterSaveOption.Factory:
                        // Factory files keep only parameters whose ParameterAccessType is exactly
                        // FACTORY; the comparison is case-sensitive.
                        Save(CreateFactoryParameterfile(parameterfile, Board.ParameterfileRelatedData.DefaultFactoryParamFileName));
                        break;
                    // The public file is written first; if that throws, the factory file is not
                    // attempted and the method reports false.
                    case EParameterSaveOption.Both://NOSONAR
                        Save(CreatePublicParameterfile(parameterfile));
                        Save(CreateFactoryParameterfile(parameterfile, Board.ParameterfileRelatedData.DefaultFactoryParamFileName));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(parameterSaveOption));
                }
            }
            catch (Exception )
            {
                result = false;
            }

            return result;
        }
        #endregion

        #region internal and private methods
        /// <summary>
        /// Returns an empty Parameterfile with a message when the file does not exist, null when
        /// the root is not Parameterfile, and otherwise a filled Parameterfile even if some boards
        /// or parameters failed to parse, with those failures joined in errorMessage. Only
        /// XmlException escapes; any other exception is folded into errorMessage and the partly
        /// filled object is returned.
        /// </summary>
        public static Parameterfile Load(FileSystemInfo fileInfo, out string errorMessage)
        {
            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            // Collects messages from the parse helpers, which append to it by ref; it is copied to
            // errorMessage only when errors is above zero.
            StringBuilder sb = new StringBuilder();
            int errors = 0;

            errorMessage = string.Empty;

            Parameterfile parameterfile = new Parameterfile();

            try
            {
                if (!fileInfo.Exists)
                {
                    errorMessage = $"Fiel: {fileInfo.FullName} no exist";
                    return parameterfile;
                }

                var parameterFile = XDocument.Load(fileInfo.FullName);
                if (parameterFile.Root != null && parameterFile.Root.Name == "Parameterfile")
                {
                    #region fill Parameterfile
                    #region basic informations
                    parameterfile.Path = fileInfo.FullName;
                    // Header values are found by first descendant of the root, so they must come
                    // before the Boards section, whose Board elements also carry a Version child.
                    parameterfile.Header = TryParseHeaderData(parameterFile);
                    parameterfile.IsNew = false;
                    #endregion
                    #region boards
                    // A failed board or content parse only counts an error; parsing continues so
                    // the caller still gets the rest of the file.
                    if (!TryParseBoards(parameterFile, parameterfile, ref sb)) errors++;
                    #endregion

                    #region content
                    if (!TryParseContent(parameterfile, parameterFile, ref sb)) errors++;
                    #endregion

                    // Replaces any name taken from the file content with the file name, extension
                    // included, since FileSystemInfo.Name keeps the extension.
                    parameterfile.Header.Name = fileInfo.Name;

                    // Must run after content parsing because the filters are built from the groups
                    // of the parsed parameters.
                    UpdateGroupFilters(parameterfile);

                    #endregion
                }
                else
                {
                    // Other known root names are told apart only to pick a clearer error text; a
                    // document with no root leaves the message empty but still counts an error.
                    var parametergridfile = XDocument.Load(fileInfo.FullName);
                    string msg = string.Empty;
                    if (parametergridfile.Root != null)
                    {
                        if (parametergridfile.Root.Name == "Configurationfile")
                        {
                            msg = string.Format(Translator.ErrorLoadingFileWithWrongFormat, "ParameterFile", "ScopeConfigurationFile");
                        }
                        else if (parametergridfile.Root.Name == "Gridfile")
                        {
                            msg = string.Format(Translator.ErrorLoadingFileWithWrongFormat, "ParameterFile", "GridFile");
                        }
                        else
                        {
                            msg = Translator.ErrorFileLoadingParameterfile;
                        }
                    }
                    
                    // Callers get null for a document of the wrong kind, unlike the missing-file
                    // case, which returns an empty object.
                    parameterfile = null;
                    sb.Append(msg);
                    errors++;
                }

            }
            catch (XmlException ex)
            {
                Log.LogError($"ParameterfileManager:Load throws an exception {ex.ToString()}");
                // Malformed XML is logged and rethrown rather than reported through errorMessage.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a missing Startindex element making First() throw
                // inside TryParseBoards, ends parsing here and keeps what was filled so far.
                sb.Append(ex.Message);
                errors++;
            }

            if (errors > 0)
            {
                errorMessage = sb.ToString();
            }

            return parameterfile;
        }

        /// <summary>
        /// Writes the whole file to parameterfile.Path in the order header, Boards, then Parameter
        /// elements directly under the root. IsNew is cleared before the write, so it is already
        /// false if document.Save throws.
        /// </summary>
        private static void Save(Parameterfile parameterfile)
        {
            var document = new XmlDocument();

            // write declaration
            document.AppendChild(
                document.CreateXmlDeclaration("1.0", "utf-8", "yes"));

            var newNodeParameterfile = document.CreateElement("Parameterfile");

            // build header informations
            AddHeader(document, newNodeParameterfile, parameterfile.Header);

            // boards
            AddBoards(document, newNodeParameterfile, parameterfile.Boards);

            // content
            AddParameter(document, newNodeParameterfile, parameterfile.ParameterContents);

            document.AppendChild(newNodeParameterfile);

            parameterfile.IsNew = false;

            // save the file
            document.Save(parameterfile.Path);
        }

        /// <summary>
        /// Builds a new Parameterfile that takes the source Header and Boards and keeps only
        /// FACTORY parameters; its path is the source Path combined with the given file name.
        /// </summary>
        private Parameterfile CreateFactoryParameterfile(Parameterfile parameterfile, string defaultFactoryParamFileName)
        {
            return new Parameterfile()
            {
                Header = parameterfile.Header,
                Boards = parameterfile.Boards,
                Path = Path.Combine(parameterfile.Path, defaultFactoryParamFileName),
                ParameterContents = new ParameterContents(
                    parameterfile.ParameterContents.Where(content => content.ParameterAccessType == "FACTORY"))
            };
        }

        /// <summary>
        /// Same as the factory variant, but keeps only PUBLIC parameters and takes the file name
        /// from the board's ParameterfileRelatedData.
        /// </summary>
        private Parameterfile CreatePublicParameterfile(Parameterfile parameterfile)
        {
            return new Parameterfile()
                       {
                           Header = parameterfile.Header,
                           Boards = parameterfile.Boards,
                           Path = Path.Combine(parameterfile.Path, Board.ParameterfileRelatedData.DefaultPublicParamFileName),
                           ParameterContents = new ParameterContents(
                           parameterfile.ParameterContents.Where(content=> content.ParameterAccessType == "PUBLIC"))
                       };
        }

        /// <summary>
        /// Save the header part of an parameterfile. The header contains version, header, date and format version
        /// <example>
        /// &lt;Version/&gt;&lt;Header/&gt;&lt;Date/&gt;&lt;FormatVersion/&gt;
        /// </example>
        ///</summary>
        private static void AddHeader(XmlDocument document, XmlElement element, ParameterHeader parameterHeader)
        {
            // <Version>
            var versionNameElement = document.CreateElement("Version");
            // Each header value is formatted with FileIOCultureInfo; Load later converts the Date
            // text back with the same culture.
            versionNameElement.InnerText = parameterHeader.Version.ToString(FileIOCultureInfo);
            // An empty value becomes a self-closing element, which Load reads back as an empty
            // string rather than null because the element still exists.
            AdaptNullOrEmptyElement(versionNameElement);

            // <Header>
            var nameElement = document.CreateElement("Header");
            nameElement.InnerText = parameterHeader.Header.ToString(FileIOCultureInfo);
            AdaptNullOrEmptyElement(nameElement);

            // <Date>
            var dateElement = document.CreateElement("Date");
            dateElement.InnerText = parameterHeader.Date.ToString(FileIOCultureInfo);
            AdaptNullOrEmptyElement(dateElement);

            // <FormatVersion>
            var labelElement = document.CreateElement("FormatVersion");
            labelElement.InnerText = parameterHeader.FormatVersion.ToString(FileIOCultureInfo);
            AdaptNullOrEmptyElement(labelElement);

            // Appended in this fixed order; Load finds each header value by its first occurrence
            // anywhere in the document, so the header must stay ahead of the board Version
            // elements.
            element.AppendChild(versionNameElement);
            element.AppendChild(nameElement);
            element.AppendChild(dateElement);
            element.AppendChild(labelElement);
        }

        /// <summary>
        /// Writes one Board per entry, with its SubBoardName as the Type attribute and the index
        /// range as hexadecimal text, the form TryParseBoards reads back with base 16.
        /// </summary>
        private static void AddBoards(XmlDocument document, XmlElement element, IEnumerable<ParameterBoard> boards)
        {
            var boardsElement = document.CreateElement("Boards");
            foreach (var board in boards)
            {
                // <Board>
                var boardElement = document.CreateElement("Board");
                boardElement.SetAttribute("Type", board.SubBoardName);

                // <Startindex>
                var startIndexElement = document.CreateElement("Startindex");
                startIndexElement.InnerText = board.StartIndex.ToHexString();
                boardElement.AppendChild(startIndexElement);

                // <Endindex>
                var endIndexElement = document.CreateElement("Endindex");
                endIndexElement.InnerText = board.EndIndex.ToHexString();
                boardElement.AppendChild(endIndexElement);

                // <Version>
                var versionElement = document.CreateElement("Version");
                versionElement.InnerText = board.Version.ToString(FileIOCultureInfo);

                boardElement.AppendChild(versionElement);

                boardsElement.AppendChild(boardElement);
            }
            element.AppendChild(boardsElement);
        }

        /// <summary>
        /// Writes one Parameter element per content directly under the root, with Index, Name,
        /// Description, Group and ParameterAccessType before the Subindex children; this order
        /// matters because Load reads Name and Description by first descendant.
        /// </summary>
        private static void AddParameter(XmlDocument document, XmlElement element, IEnumerable<ParameterContent> content)
        {
            // add parameter
            foreach (var parameterContent in content)
            {
                // Parameter
                XmlElement parameterElement = document.CreateElement("Parameter");
                // The Type attribute is derived from the subindex count, not from the stored
                // ParameterType: exactly one subindex gives Var, and zero or several give Record.
                parameterElement.SetAttribute("Type", parameterContent.Subindexes.Count == 1 ? "Var" : "Record");

                // <Index>
                var indexElement = document.CreateElement("Index");
                indexElement.InnerText = parameterContent.Index.ToHexString();
                AdaptNullOrEmptyElement(indexElement);
                parameterElement.AppendChild(indexElement);

                // <Name>
                var nameElement = document.CreateElement("Name");
                nameElement.InnerText = parameterContent.Name.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(nameElement);
                parameterElement.AppendChild(nameElement);

                // <Description>
                var descriptionElement = document.CreateElement("Description");
                descriptionElement.InnerText = parameterContent.Description.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(descriptionElement);
                parameterElement.AppendChild(descriptionElement);

                // <Group>
                var groupElement = document.CreateElement("Group");
                groupElement.InnerText = parameterContent.Group.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(groupElement);
                parameterElement.AppendChild(groupElement);

                var parameterAccessTypeElement = document.CreateElement("ParameterAccessType");
                // A null access type is written as UNKNOWN, the same fallback Load applies when
                // the element is missing.
                parameterAccessTypeElement.InnerText = parameterContent.ParameterAccessType ?? "UNKNOWN";
                AdaptNullOrEmptyElement(parameterAccessTypeElement);
                parameterElement.AppendChild(parameterAccessTypeElement);

                // add subIndexes
                AddSubindexes(document, parameterElement, parameterContent.Subindexes);

                element.AppendChild(parameterElement);
            }
        }

        /// <summary>
        /// Writes each subindex with its index as a hexadecimal Value attribute and its fields as
        /// child elements; Valuerange always carries Type=Range, which Load does not read.
        /// </summary>
        private static void AddSubindexes(XmlDocument document, XmlElement element, IEnumerable<ParameterSubindex> subindexes)
        {
            foreach (var subindex in subindexes)
            {
                // <Subindex>
                var subindexElement = document.CreateElement("Subindex");
                subindexElement.SetAttribute("Value", subindex.Index.ToHexString());

                // <Name>
                var nameElement = document.CreateElement("Name");
                nameElement.InnerText = subindex.Name.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(nameElement);
                subindexElement.AppendChild(nameElement);

                // <Description>
                var descriptionElement = document.CreateElement("Description");
                descriptionElement.InnerText = subindex.Description.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(descriptionElement);
                subindexElement.AppendChild(descriptionElement);

                // <DefaultValue>
                var defaultValueElement = document.CreateElement("DefaultValue");
                defaultValueElement.InnerText = subindex.DefaultValue.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(defaultValueElement);
                subindexElement.AppendChild(defaultValueElement);

                // <Valuerange>
                var valueRangeElement = document.CreateElement("Valuerange");
                valueRangeElement.SetAttribute("Type", "Range");
                valueRangeElement.InnerText = subindex.ValueRange.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(valueRangeElement);
                subindexElement.AppendChild(valueRangeElement);

                // <Type>
                var typeElement = document.CreateElement("Type");
                typeElement.InnerText = subindex.Type.ToString(FileIOCultureInfo);
                AdaptNullOrEmptyElement(typeElement);
                subindexElement.AppendChild(typeElement);

                // <Accesstype>
                var accessTypeElement = document.CreateElement("Accesstype");
                // Written through ToShortString and read back by DetectAccessType, which accepts
                // r, ro, w, wo, rw and const in any case.
                accessTypeElement.InnerText = subindex.AccessType.ToShortString();
                AdaptNullOrEmptyElement(accessTypeElement);
                subindexElement.AppendChild(accessTypeElement);

                element.AppendChild(subindexElement);
            }
        }

        /// <summary>
        /// Each value comes from the first element of that name anywhere under the root, not only
        /// from direct children; a missing element gives null before any conversion.
        /// </summary>
        private static ParameterHeader TryParseHeaderData(XDocument parameterFile)
        {
            ParameterHeader parameterHeader = new ParameterHeader();

            if (parameterFile.Root != null)
            {
                parameterHeader.Version = ReadValue(parameterFile.Root, "Version");
                parameterHeader.Header = ReadValue(parameterFile.Root, "Header");
                parameterHeader.Date = ReadValue(parameterFile.Root, "Date").ToDateTime(FileIoCulture);
                parameterHeader.FormatVersion = ReadValue(parameterFile.Root, "FormatVersion").Parse("1");
            }
            return parameterHeader;
        }

        /// <summary>
        /// Only updates boards already present in parameterfile.Boards: each Board element's Type
        /// is normalized through DetectBoardType and matched against SubBoardName, and elements
        /// with no match or no Type attribute are skipped without an error. Returns true when every
        /// matched board's indexes parsed, including when there are no Board elements, and false
        /// only for index failures or a missing root.
        /// </summary>
        private static bool TryParseBoards(XDocument parameterFile, Parameterfile parameterfile, ref StringBuilder errorsStringBuilder)
        {
            bool result = false;
            if (parameterFile.Root != null)
            {
                int errors = 0;
                var boardElements = parameterFile.Descendants("Boards").Descendants("Board").ToList();
                if (boardElements.Any())
                {
                    foreach (var boardElement in boardElements)
                    {
                        if (boardElement == null)
                        {
                            Log.LogWarning($"invalid board element found in {boardElements.ToString()}");
                            continue;
                        }
                        // Example: if the Type attribute names a board unknown to
                        // BoardsController, DetectBoardType returns None, so only a board whose
                        // SubBoardName is None would be updated.
                        var board = parameterfile.Boards.FirstOrDefault(b => boardElement.Attribute("Type") != null && b.SubBoardName == DetectBoardType(boardElement.Attribute("Type").Value));
                        if (board != null)
                        {
                            XElement element = boardElement.Descendants("Version").FirstOrDefault();
                            if (element != null)
                            {
                                board.Version = element.Value.Parse("");
                            }
                            // First() throws when Startindex is missing, and that exception is
                            // caught by Load as a general error; a parse failure instead reports
                            // the out message and leaves the existing StartIndex unchanged.
                            var startIndex = boardElement.Descendants("Startindex").First().Value.ToInt32FromBase(16, out var exception);
                            if (string.IsNullOrEmpty(exception))
                            {
                                board.StartIndex = startIndex;
                            }
                            else
                            {
                                errorsStringBuilder.Append(exception);
                                errorsStringBuilder.AppendLine(" . ");
                                errors++;
                            }
                            // Reuses the out variable; the end index is handled on its own, so a
                            // bad start index does not stop the end index from being set.
                            var endIndex = boardElement.Descendants("Endindex").First().Value.ToInt32FromBase(16, out exception);
                            if (string.IsNullOrEmpty(exception))
                            {
                                board.EndIndex = endIndex;
                            }
                            else
                            {
                                errorsStringBuilder.Append(exception);
                                errorsStringBuilder.AppendLine(" . ");
                                errors++;
                            }
                        }
                    }
                }
                result = errors == 0;
            }
            return result;
        }

        /// <summary>
        /// Reads only the Boards section and maps each Board's raw Type attribute, not normalized
        /// through BoardsController, to its Version text, or to an empty string when there is no
        /// Version child. Boards with no attributes or an empty Type are skipped, and a repeated
        /// Type keeps the last version because the indexer overwrites. A missing file or a root
        /// other than Parameterfile returns an empty dictionary, and only the missing file sets
        /// errorMessage.
        /// </summary>
        public static Dictionary<string, string> GetBoardsVersion(FileSystemInfo fileInfo, out string errorMessage)
        {
            Dictionary<string, string> boardsVersion = new Dictionary<string, string>();

            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            StringBuilder sb = new StringBuilder();
            int errors = 0;

            errorMessage = string.Empty;

            try
            {
                if (!fileInfo.Exists)
                {
                    errorMessage = $"File: {fileInfo.FullName} no exist";
                    return boardsVersion;
                }

                var parameterFile = XDocument.Load(fileInfo.FullName);
                if (parameterFile.Root != null && parameterFile.Root.Name == "Parameterfile")
                {
                    var boardElements = parameterFile.Descendants("Boards").Descendants("Board").ToList();
                    if (boardElements.Any())
                    {
                        foreach (var boardElement in boardElements)
                        {
                            if (boardElement.HasAttributes)
                            {
                                var nameAttribute = boardElement.Attribute("Type");
                                if (nameAttribute != null && !string.IsNullOrEmpty(nameAttribute.Value))
                                {
                                    XElement boardVersionElement = boardElement.Descendants("Version").FirstOrDefault();
                                    if (boardVersionElement != null)
                                    {
                                        boardsVersion[nameAttribute.Value] = boardVersionElement.Value.Parse("");
                                    }
                                    else
                                    {
                                        boardsVersion[nameAttribute.Value] = string.Empty;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                Log.LogError($"ParameterfileManager::GetBoardsVersion throw exception {ex.ToString()}");
                // As in Load, malformed XML is logged and rethrown; other exceptions become
                // errorMessage, and the entries collected so far are returned.
                throw;
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
                errors++;
            }

            if (errors > 0)
            {
                errorMessage = sb.ToString();
            }

            return boardsVersion;
        }

        /// <summary>
        /// Creates a content through parameterfile.NewParameterContent for each Parameter element
        /// anywhere under the root and adds it to ParameterContents even if its index or subindexes
        /// failed, so a file with errors still lists every parameter. Returns false when any index
        /// or subindex failed to parse.
        /// </summary>
        private static bool TryParseContent(Parameterfile parameterfile, XDocument parameterFile, ref StringBuilder errorsStringBuilder)
        {
            bool result = false;
            if (parameterFile.Root != null)
            {
                int errors = 0;
                var parameterElements = parameterFile.Root.Descendants("Parameter");
                int count = 0;
                foreach (var parameterElement in parameterElements)
                {
                    if (parameterElement != null)
                    {
                        var content = parameterfile.NewParameterContent();

                        // Number is the 1-based position in document order, so the third Parameter
                        // element gets 3.
                        content.Number = ++count;

                        XAttribute parameterTypeAttribute = parameterElement.Attribute("Type");
                        if (parameterTypeAttribute != null)
                        {
                            // Normalizes case, so VAR becomes Var and any other value becomes
                            // Unknown; a missing attribute leaves ParameterType at its default.
                            content.ParameterType = DetectParameterType(parameterTypeAttribute.Value);
                        }
                        else
                        {
                            Log.LogWarning("TryParseContent: invalid type attribute found");
                        }

                        // On a parse failure the error text is collected and Index keeps its
                        // default, and the remaining fields are still read.
                        var index = ReadValue(parameterElement, "Index").ParseToUInt32FromBase(16, out var exception);
                        if (string.IsNullOrEmpty(exception))
                        {
                            content.Index = index;
                        }
                        else
                        {
                            errorsStringBuilder.Append(exception);
                            errorsStringBuilder.AppendLine(" . ");
                            errors++;
                        }

                        // Read by first descendant, so a Parameter without its own Name element
                        // takes the Name of its first Subindex; files written by Save always
                        // include the element, empty if need be.
                        content.Name = ReadValue(parameterElement, "Name");
                        content.Group = ReadValue(parameterElement, "Group");
                        content.Description = ReadValue(parameterElement, "Description");
                        content.ParameterAccessType = ReadValue(parameterElement, "ParameterAccessType") ?? "UNKNOWN";

                        // parse subindexes
                        if (!TryParseSubindexes(content, content.Subindexes, parameterElement, ref errorsStringBuilder)) errors++;

                        // Runs after the subindexes are parsed because it copies from the first
                        // one; for a Var parameter with no subindexes, indexing the empty list
                        // throws and Load records it as a general error.
                        AdaptNameAndDescFromSubindex(content);

                        parameterfile.ParameterContents.Add(content);
                    }
                    else
                    {
                        Log.LogWarning("TryParseContent: invalid parameter element found");
                    }
                }
                result = errors == 0;
            }
            return result;
        }

        /// <summary>
        /// Adds one ParameterSubindex per Subindex element found anywhere under the parameter. A
        /// subindex whose Value fails to parse is reported with the parameter's name and index and
        /// then skipped, and numbering counts only accepted ones: with three elements where the
        /// second fails, the others get Number 1 and 2. Returns true when none failed.
        /// </summary>
        private static bool TryParseSubindexes(ParameterContent parentContent, ObservableCollection<ParameterSubindex> subindexes, XElement parameter, ref StringBuilder errorsStringBuilder)
        {
            int errors = 0;
            int count = 0;
            foreach (var element in parameter.Descendants("Subindex"))
            {
                string subindexString = string.Empty;
                if (element != null)
                {
                    XAttribute subindexAttribute = element.Attribute("Value");
                    if (subindexAttribute!= null)
                    {
                        subindexString = subindexAttribute.Value;
                    }
                }
                // A missing attribute is passed to the parser as an empty string; whether that
                // counts as an error is decided by ParseToUInt32FromBase.
                if (string.IsNullOrEmpty(subindexString))
                {
                    subindexString = string.Empty;
                }
                var index = subindexString.ParseToUInt32FromBase(16, out var exception);
                if (!string.IsNullOrEmpty(exception))
                {
                    errorsStringBuilder.AppendLine($"Error by parse subindex{subindexString} for parameter {parentContent.Name} - {parentContent.Index} ");
                    errorsStringBuilder.Append(exception);
                    errorsStringBuilder.AppendLine(" . ");
                    errors++;
                    continue;
                }
                // Fields come from the first matching descendant and stay null when absent; the
                // Accesstype text is mapped to EAccessType.
                var subIndexObject = new ParameterSubindex()
                {
                    Number = ++count,
                    Index = index,
                    Name = ReadValue(element, "Name"),
                    Description = ReadValue(element, "Description"),
                    DefaultValue = ReadValue(element, "DefaultValue"),
                    ValueRange = ReadValue(element, "Valuerange"),
                    Type = ReadValue(element, "Type"),
                    AccessType = DetectAccessType(ReadValue(element, "Accesstype"))
                };

                subindexes.Add(subIndexObject);
            }
            return errors == 0;
        }

        /// <summary>
        /// Only for Var parameters, fills an empty or null Name or Description from the first
        /// subindex, so a single-value parameter can be described on its subindex alone.
        /// </summary>
        private static void AdaptNameAndDescFromSubindex(ParameterContent parameterContent)
        {
            if (string.IsNullOrEmpty(parameterContent.Name) && parameterContent.ParameterType == "Var")
            {
                parameterContent.Name = parameterContent.Subindexes[0].Name;
            }
            if (string.IsNullOrEmpty(parameterContent.Description) && parameterContent.ParameterType == "Var")
            {
                parameterContent.Description = parameterContent.Subindexes[0].Description;
            }
        }

        /// <summary>
        /// Case-insensitive match that returns the canonical spelling, so record gives Record; null
        /// or any other text gives Unknown.
        /// </summary>
        private static string DetectParameterType(string value)
        {
            if (string.Compare(value, "Var", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return "Var";
            }
            return string.Compare(value, "Record", StringComparison.InvariantCultureIgnoreCase) == 0 ? "Record" : "Unknown";
        }

        /// <summary>
        /// Looks the type up by name in the shared BoardsController and returns the controller's
        /// own spelling of the Name, or None when no board is found.
        /// </summary>
        private static string DetectBoardType(string boardType)
        {
            var board = BoardsController.Instance.GetBoard(boardType, BoardsController.SearchCriteria.Name);
            return board != null ? board.Name : "None";
        }

        /// <summary>
        /// Case-insensitive: r and ro map to ReadOnly, w and wo to WriteOnly, rw to ReadWrite, and
        /// const to Const; null, empty or other text gives Unknown.
        /// </summary>
        private static EAccessType DetectAccessType(string value)
        {
            if (string.Compare(value, "r", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return EAccessType.ReadOnly;
            }
            if (string.Compare(value, "ro", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return EAccessType.ReadOnly;
            }
            if (string.Compare(value, "w", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return EAccessType.WriteOnly;
            }
            if (string.Compare(value, "wo", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return EAccessType.WriteOnly;
            }
            if (string.Compare(value, "rw", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return EAccessType.ReadWrite;
            }
            if (string.Compare(value, "const", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return EAccessType.Const;
            }
            return EAccessType.Unknown;
        }

        /// <summary>
        /// Returns the text of the first element with the given name at any depth below element, in
        /// document order, or null when there is none; an empty element gives an empty string.
        /// </summary>
        private static string ReadValue(XElement element, string value)
        {
            var firstOrDefault = element.Descendants(value).FirstOrDefault();
            return firstOrDefault?.Value;
        }

        /// <summary>
        /// Marks an element with no text as empty so that XmlDocument writes it self-closing; the
        /// element is still written, which keeps the document order Load relies on.
        /// </summary>
        private static void AdaptNullOrEmptyElement(XmlElement nameElement)
        {
            if (string.IsNullOrEmpty(nameElement.InnerText))
            {
                nameElement.IsEmpty = true;
            }
        }

        /// <summary>
        /// Rebuilds the filter list as &lt;ALL&gt; followed by each distinct group in ViewContent
        /// order, with all empty or null groups collapsed into one &lt;UNNAMED&gt; entry. Example:
        /// groups A, empty, A, null, B give &lt;ALL&gt;, A, &lt;UNNAMED&gt;, B.
        /// </summary>
        private static void UpdateGroupFilters(Parameterfile parameterfile)
        {
            parameterfile.GroupFilters.Clear();

            // A new list replaces the cleared one, so <ALL> is always the first entry.
            parameterfile.GroupFilters = new List<string>(new[] { "<ALL>" });
            foreach (var parameterViewContentDto in parameterfile.ViewContent)
            {
                if (parameterfile.GroupFilters.Contains(parameterViewContentDto.Group)) continue;

                if (IsUnnamedGroup(parameterViewContentDto))
                {
                    if (parameterfile.GroupFilters.Contains("<UNNAMED>")) continue;
                    parameterfile.GroupFilters.Add("<UNNAMED>");
                }
                else
                {
                    parameterfile.GroupFilters.Add(parameterViewContentDto.Group);
                }
            }
        }

        /// <summary>
        /// Null and empty group names both count as unnamed.
        /// </summary>
        private static bool IsUnnamedGroup(ParameterViewContent parameterViewContentDto)
        {
            return string.IsNullOrEmpty(parameterViewContentDto.Group);
        }

        #endregion
    }
}
