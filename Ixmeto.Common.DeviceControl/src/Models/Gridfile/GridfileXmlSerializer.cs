using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Ch.Ixmeto.Common;
using Ixmeto.Common.DeviceControl.Models.Scope.Configuration;
using Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    /// <summary>
    /// Loads and saves a GridfileModel as XML: the header, the var file version per board type and
    /// one Object element per entry, whose Name, Address and SubBoardTypeID are attributes as
    /// IAddress maps them.
    /// </summary>
    public class GridfileXmlSerializer
    {
        private const string RootElement = "Gridfile";
        /// <summary>
        /// Numbers and dates are written in the file culture, not the current one, so a file reads
        /// back the same on any machine.
        /// </summary>
        private static readonly System.Globalization.CultureInfo FileCulture = LocalizationSettingsBase.FileIOCultureInfo;
        private readonly GridfileModel _model;

        public GridfileXmlSerializer(GridfileModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Replaces the model's header, versions and entries with the file's. changed is true when
        /// entries had to be corrected (unknown type or access type).
        /// </summary>
        public bool Load(string filePath, out string errorMessage, out bool changed)
        {
            errorMessage = string.Empty;
            changed = false;
            try
            {
                // A missing file or malformed XML throws here. The filter below turns that into
                // false with a message.
                var root = XDocument.Load(filePath).Root;
                // This check runs before anything on the model changes, so a file with the wrong
                // root leaves the model as it was.
                if (root == null || root.Name != RootElement)
                {
                    errorMessage = $"{filePath}: {Translator.ErrorLoadingFileWithWrongFormat}";
                    return false;
                }
                _model.Header = BaseFileManager.GetString(root, nameof(_model.Header), Translator.DefaultGridFileHeader);
                _model.Name = BaseFileManager.GetString(root, nameof(_model.Name));
                _model.Version = BaseFileManager.GetString(root, nameof(_model.Version), Translator.NotAvailable);
                _model.Date = BaseFileManager.ReadDate(root.Document, nameof(_model.Date));
                foreach (var varfile in root.Elements("Varfiles").Elements("Varfile"))
                {
                    // A Varfile without a SubBoardTypeID is stored under the empty key.
                    _model.AddVarfileVersion((string)varfile.Attribute("SubBoardTypeID") ?? string.Empty, (string)varfile.Attribute("Version"));
                }
                // From here on, a parse exception leaves the header already replaced and the
                // object list partly filled.
                _model.Objects.Clear();
                foreach (var element in root.Elements("Objects").Elements("Object"))
                {
                    // A missing or unknown Type gives the enum's default and marks the file as
                    // changed. A numeric Type text also parses, even when no member has that
                    // value.
                    var typeOk = Enum.TryParse((string)element.Attribute("Type"), out GridfileItem.GridfileItemType type);
                    // A missing Address becomes 0. Non-numeric text throws FormatException, which
                    // fails the whole load.
                    var item = new GridfileItem(type, (string)element.Attribute("SubBoardTypeID") ?? string.Empty)
                    {
                        Name = (string)element.Attribute("Name") ?? string.Empty,
                        Address = (uint?)element.Attribute("Address") ?? 0,
                        AddressOffset = BaseFileManager.GetUInt32(element, nameof(GridfileItem.AddressOffset)),
                        DataType = BaseFileManager.GetString(element, nameof(GridfileItem.DataType), "UINT16"),
                        Value = BaseFileManager.GetString(element, nameof(GridfileItem.Value), "0"),
                        Active = BaseFileManager.GetBoolean(element, nameof(GridfileItem.Active), true),
                        Group = BaseFileManager.GetString(element, nameof(GridfileItem.Group)),
                        Note = BaseFileManager.GetString(element, nameof(GridfileItem.Note)),
                        PhysRef = BaseFileManager.GetString(element, nameof(GridfileItem.PhysRef), "0")
                    };
                    // A missing or unknown AccessType keeps the item's default and marks the file
                    // as changed.
                    if (Enum.TryParse(BaseFileManager.GetString(element, nameof(GridfileItem.AccessType)), out EAccessType accessType))
                    {
                        item.AccessType = accessType;
                    }
                    else
                    {
                        changed = true;
                    }
                    // changed collects both corrections, so it is true if any entry needed one.
                    changed |= !typeOk;
                    _model.Objects.Add(item);
                }
                _model.IsNew = false;
                // The group filters are built only after the object list is complete.
                _model.UpdateGroupFilters();
                _model.FilterVariablesByGroup();
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException ||
                                       ex is FormatException || ex is ArgumentException)
            {
                // Only the listed exception types become false plus a message. Any other exception
                // reaches the caller.
                errorMessage = $"{filePath}: {ex.Message}";
                return false;
            }
        }

        public bool Save(string filePath)
        {
            try
            {
                // Name, Address, SubBoardTypeID and Type are attributes and the rest are elements,
                // exactly as Load reads them. Type is written by name, which Load parses back.
                var root = new XElement(RootElement,
                    new XElement(nameof(_model.Header), _model.Header),
                    new XElement(nameof(_model.Name), _model.Name),
                    new XElement(nameof(_model.Version), _model.Version),
                    new XElement(nameof(_model.Date), _model.Date.ToString(FileCulture)),
                    new XElement("Varfiles", _model.VarfileVersions.Select(v =>
                        new XElement("Varfile", new XAttribute("SubBoardTypeID", v.Key), new XAttribute("Version", v.Value ?? string.Empty)))),
                    new XElement("Objects", _model.Objects.Select(o =>
                        new XElement("Object",
                            new XAttribute("Name", o.Name ?? string.Empty),
                            new XAttribute("Address", o.Address.ToString(FileCulture)),
                            new XAttribute("SubBoardTypeID", o.SubBoardType ?? string.Empty),
                            new XAttribute("Type", o.Type),
                            new XElement(nameof(o.AddressOffset), o.AddressOffset.ToString(FileCulture)),
                            new XElement(nameof(o.DataType), o.DataType),
                            new XElement(nameof(o.Value), o.Value),
                            new XElement(nameof(o.Active), o.Active),
                            new XElement(nameof(o.Group), o.Group),
                            new XElement(nameof(o.Note), o.Note),
                            new XElement(nameof(o.PhysRef), o.PhysRef),
                            new XElement(nameof(o.AccessType), o.AccessType)))));
                new XDocument(root).Save(filePath);
                // Path and flags change only after the document has been written.
                _model.Path = filePath;
                _model.IsNew = false;
                _model.Changed = false;
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                // No message is kept, so the caller learns only that saving failed.
                return false;
            }
        }
    }
}
