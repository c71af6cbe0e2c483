/*
 * Validates XML against XSD: one file with given reader settings, all files in a folder, or one
 * file against an assembly's schemas, each returning a bool.
 */
using System.Reflection;
using System.Xml;

namespace Ch.Ixmeto.Common.XmlValidation
{
	public interface IXmlValidationHelper
	{
        bool ValidateAllXmlAgainstXsdInFolder(string xmlLocalFolderPath);
	    bool ValidateXmlAgainstXsd(string xmlLocalFilePath, XmlReaderSettings xmlReaderSettings);
        bool ValidateXmlAgainstXsdFilesInAssembly(string xmlFilePath, Assembly assembly);

    }
}
