/*
 * Checks XML files against XSD schemas gathered either from the *.xsd files of a folder or from
 * the assembly's *.xsd manifest resources. Both public entry points build one XmlSchemaSet, turn
 * it into reader settings through CreateSettings and hand each file to ValidateXmlAgainstXsd,
 * which reads the file to its end. With an empty schema set, only well-formedness is checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;

namespace Ch.Ixmeto.Common.XmlValidation
{
    /// <summary>
    /// Validates XML files against XSD schemas. Where no schema is found, a well-formed file counts
    /// as valid.
    /// </summary>
    public class XmlValidationHelper : IXmlValidationHelper
    {
        /// <summary>
        /// Validates every *.xml of the folder against all *.xsd of the same folder.
        /// </summary>
        public bool ValidateAllXmlAgainstXsdInFolder(string xmlLocalFolderPath)
        {
            var schemas = new XmlSchemaSet();
            foreach (string xsdPath in Directory.GetFiles(xmlLocalFolderPath, "*.xsd"))
            {
                schemas.Add(null, xsdPath);
            }

            // Each file gets fresh settings, so the handler one file adds to them stays out of the
            // next. All stops at the first invalid file and gives true for a folder with no *.xml.
            return Directory.GetFiles(xmlLocalFolderPath, "*.xml").All(xml => ValidateXmlAgainstXsd(xml, CreateSettings(schemas)));
        }

        public bool ValidateXmlAgainstXsd(string xmlLocalFilePath, XmlReaderSettings xmlReaderSettings)
        {
            bool valid = true;
            // Only errors fail the file, and warnings are ignored. The handler fires only when the
            // settings ask for schema validation.
            xmlReaderSettings.ValidationEventHandler += (sender, e) =>
            {
                if (e.Severity == XmlSeverityType.Error)
                {
                    valid = false;
                }
            };

            try
            {
                using (XmlReader reader = XmlReader.Create(xmlLocalFilePath, xmlReaderSettings))
                {
                    while (reader.Read())
                    {
                    }
                }
            }
            catch (Exception e) when (e is XmlException || e is XmlSchemaException || e is IOException)
            {
                // A malformed file, a bad schema or an unreadable file gives false. Other
                // exceptions reach the caller.
                return false;
            }

            return valid;
        }

        /// <summary>
        /// Validates the file against all *.xsd manifest resources of the assembly.
        /// </summary>
        public bool ValidateXmlAgainstXsdFilesInAssembly(string xmlFilePath, Assembly assembly)
        {
            var schemas = new XmlSchemaSet();
            foreach (string name in assembly.GetManifestResourceNames().Where(n => n.EndsWith(".xsd", StringComparison.OrdinalIgnoreCase)))
            {
                using (Stream stream = assembly.GetManifestResourceStream(name))
                using (XmlReader schemaReader = XmlReader.Create(stream))
                {
                    // The schema is added while its resource stream is still open.
                    schemas.Add(null, schemaReader);
                }
            }

            return ValidateXmlAgainstXsd(xmlFilePath, CreateSettings(schemas));
        }

        private static XmlReaderSettings CreateSettings(XmlSchemaSet schemas)
        {
            var settings = new XmlReaderSettings();
            if (schemas.Count > 0)
            {
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas.Add(schemas);
            }

            return settings;
        }
    }
}
