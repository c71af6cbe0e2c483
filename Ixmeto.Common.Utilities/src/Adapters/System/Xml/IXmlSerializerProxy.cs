/*
 * Wraps one XmlSerializer instance behind an interface so that reading and writing XML can be
 * replaced in callers. The proxy receives the serializer at construction and keeps it in a
 * read-only field. Every CanDeserialize, Deserialize and Serialize overload forwards to the member
 * of the same name with its arguments unchanged. All behaviour and all exceptions therefore come
 * from the wrapped serializer.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Ixmeto.Common.Utilities.Adapters.System.Xml
{
    public interface IXmlSerializerProxy
    {
        bool CanDeserialize(XmlReader xmlReader);

        void Serialize(Stream stream, object o);

        void Serialize(XmlWriter xmlWriter, object o, XmlSerializerNamespaces namespaces, string encodingStyle, string id);

        void Serialize(XmlWriter xmlWriter, object o, XmlSerializerNamespaces namespaces, string encodingStyle);

        void Serialize(XmlWriter xmlWriter, object o, XmlSerializerNamespaces namespaces);

        void Serialize(TextWriter textWriter, object o, XmlSerializerNamespaces namespaces);

        void Serialize(TextWriter textWriter, object o);

        object Deserialize(Stream stream);

        object Deserialize(TextReader textReader);

        object Deserialize(XmlReader xmlReader);

        object Deserialize(XmlReader xmlReader, string encodingStyle);

        object Deserialize(XmlReader xmlReader, XmlDeserializationEvents events);

        object Deserialize(XmlReader xmlReader, string encodingStyle, XmlDeserializationEvents events);
    }

    public class XmlSerializerProxy : IXmlSerializerProxy
    {
        /// <summary>
        /// Set once in the constructor and never null after it, so every forwarding method can use
        /// it without a check.
        /// </summary>
        private readonly XmlSerializer _xmlSerializer;

        public XmlSerializerProxy(XmlSerializer xmlSerializer)
        {
            // Rejects a null serializer up front; the literal must match the parameter name for
            // the exception to report the right argument.
            _xmlSerializer = xmlSerializer ?? throw new ArgumentNullException("xmlSerializer");
        }

        /// <summary>
        /// Reports whether the reader is positioned on an element the wrapped serializer can read,
        /// so callers can test this before calling Deserialize.
        /// </summary>
        public bool CanDeserialize(XmlReader xmlReader)
        {
            return _xmlSerializer.CanDeserialize(xmlReader);
        }

        /// <summary>
        /// Each Deserialize overload returns object, and callers cast it to the type the wrapped
        /// serializer was built for.
        /// </summary>
        public object Deserialize(Stream stream)
        {
            return _xmlSerializer.Deserialize(stream);
        }

        public object Deserialize(TextReader textReader)
        {
            return _xmlSerializer.Deserialize(textReader);
        }

        public object Deserialize(XmlReader xmlReader)
        {
            return _xmlSerializer.Deserialize(xmlReader);
        }

        public object Deserialize(XmlReader xmlReader, string encodingStyle)
        {
            return _xmlSerializer.Deserialize(xmlReader, encodingStyle);
        }

        /// <summary>
        /// The events argument lets the caller receive callbacks for unknown nodes, attributes and
        /// elements met while reading.
        /// </summary>
        public object Deserialize(XmlReader xmlReader, XmlDeserializationEvents events)
        {
            return _xmlSerializer.Deserialize(xmlReader, events);
        }

        public object Deserialize(XmlReader xmlReader, string encodingStyle, XmlDeserializationEvents events)
        {
            return _xmlSerializer.Deserialize(xmlReader, encodingStyle, events);
        }

        public void Serialize(XmlWriter xmlWriter, object o, XmlSerializerNamespaces namespaces, string encodingStyle, string id)
        {
            _xmlSerializer.Serialize(xmlWriter, o, namespaces, encodingStyle, id);
        }

        public void Serialize(XmlWriter xmlWriter, object o, XmlSerializerNamespaces namespaces, string encodingStyle)
        {
            _xmlSerializer.Serialize(xmlWriter, o, namespaces, encodingStyle);
        }

        /// <summary>
        /// Passing namespaces sets the prefixes written on the root element; the overloads without
        /// it write the serializer's default namespace declarations.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, object o, XmlSerializerNamespaces namespaces)
        {
            _xmlSerializer.Serialize(xmlWriter, o, namespaces);
        }

        public void Serialize(TextWriter textWriter, object o, XmlSerializerNamespaces namespaces)
        {
            _xmlSerializer.Serialize(textWriter, o, namespaces);
        }

        public void Serialize(TextWriter textWriter, object o)
        {
            _xmlSerializer.Serialize(textWriter, o);
        }

        public void Serialize(Stream stream, object o)
        {
            _xmlSerializer.Serialize(stream, o);
        }
    }
}
