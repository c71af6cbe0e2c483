/*
 * Wraps one XslCompiledTransform so a stylesheet can be loaded from an XmlReader and then applied
 * to an XML file to write an output file.
 */
using System.Xml;
using System.Xml.Xsl;

namespace Ixmeto.Common.Utilities.Adapters.System.Xml
{
    public interface IXslCompiledTransformProxy
    {
        void Load(XmlReader reader);
        void Transform(string xmlFilePath, string htmlFilePath);
    }

    public class XslCompiledTransformProxy : IXslCompiledTransformProxy
    {
        /// <summary>
        /// This one instance holds the compiled stylesheet, so Load must run before Transform.
        /// </summary>
        private readonly XslCompiledTransform _xslCompiledTransform = new XslCompiledTransform();

        public void Load(XmlReader reader)
        {
            _xslCompiledTransform.Load(reader);
        }

        public void Transform(string xmlFilePath, string htmlFilePath)
        {
            _xslCompiledTransform.Transform(xmlFilePath, htmlFilePath);
        }
    }
}
