/*
 * Puts the static factory and naming members of XmlSerializer behind an interface: building
 * serializers from type mappings or from an array of types, and getting the serializer assembly
 * name for a type. The adapter forwards each call to the static XmlSerializer method of the same
 * name and returns its result as is. Callers holding IXmlSerializer can therefore have serializer
 * creation replaced without touching the static class.
 */
using System;
using System.Xml.Serialization;

namespace Ixmeto.Common.Utilities.Adapters.System.Xml
{
    public interface IXmlSerializer
    {
        XmlSerializer[] FromMappings(XmlMapping[] mappings, Type type);

        XmlSerializer[] FromMappings(XmlMapping[] mappings);

        XmlSerializer[] FromTypes(Type[] types);

        string GetXmlSerializerAssemblyName(Type type);

        string GetXmlSerializerAssemblyName(Type type, string defaultNamespace);
    }

    public class XmlSerializerAdapter : IXmlSerializer
    {
        public XmlSerializer[] FromMappings(XmlMapping[] mappings, Type type)
        {
            return XmlSerializer.FromMappings(mappings, type);
        }

        public XmlSerializer[] FromMappings(XmlMapping[] mappings)
        {
            return XmlSerializer.FromMappings(mappings);
        }

        public XmlSerializer[] FromTypes(Type[] types)
        {
            return XmlSerializer.FromTypes(types);
        }

        public string GetXmlSerializerAssemblyName(Type type)
        {
            return XmlSerializer.GetXmlSerializerAssemblyName(type);
        }

        public string GetXmlSerializerAssemblyName(Type type, string defaultNamespace)
        {
            return XmlSerializer.GetXmlSerializerAssemblyName(type, defaultNamespace);
        }
    }
}
