/*
 * Writes an object to an XML file with XmlSerializer and reads one back by runtime type, with a
 * caller-chosen text encoding. Writing catches every exception and reports only its message
 * through errorMessage. Reading sets errorMessage and then rethrows.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Ch.Ixmeto.Common.Utilities
{
  public static class XmlFileHelper
  {
    public static void SerializeToXmlFile(object obj, string filePath, Encoding encoding, out string errorMessage)
    {
      errorMessage = string.Empty;
      try
      {
        // A null obj throws here; the catch turns that into errorMessage.
        var serializer = new XmlSerializer(obj.GetType());

        // Passing false for append overwrites any existing file.
        using (var stream = new StreamWriter(filePath, false, encoding))
        {
          serializer.Serialize(stream, obj);
        }
      }
      catch (Exception ex)
      {
        errorMessage = ex.Message;
      }
    }

    /// <summary>
    /// Deserializes an object of the given type from a xml file.
    /// </summary>
    /// <param name="filePath"></param>
    /// <param name="objectType"></param>
    /// <param name="encoding"></param>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public static object DeserializeFromXmlFile(string filePath, Type objectType, Encoding encoding,
        out string errorMessage)
    {
      object deserializedxmlFile = null;
      errorMessage = string.Empty;
      try
      {
        var serializer = new XmlSerializer(objectType);


        using (var stream = new StreamReader(filePath, encoding))
        {
          // The result comes back as object, and the caller must cast it to objectType.
          deserializedxmlFile = serializer.Deserialize(stream);
        }
      }
      catch (InvalidDataException ex)
      {
        errorMessage = ex.Message;
        // The caller's errorMessage is already set when this exception reaches it.
        throw;
      }
      catch (Exception ex)
      {
        errorMessage = ex.Message;
        throw;
      }

      return deserializedxmlFile;
    }
  }
}
