namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Represents an interface to be able to execute a serialization of the settings.
/// </summary>
public interface IFuncGenSettingsSerialization
{
    /// <summary>
    /// The setting file extension of the serialized xml-file.
    /// </summary>
    string SettingsFileExtension { get; }

    /// <summary>
    /// Deserializes a file and creates <see cref="FuncGenSequenceSettings"/>.
    /// </summary>
    /// <param name="selectedXmlFilePath">Path of the XML-file.</param>
    /// <param name="messages">Messages which are displayed to inform about changes done or failures.</param>
    /// <param name="sequenceSettings">The created sequence.</param>
    void DeserializeFuncGenSettingsXml(string selectedXmlFilePath, IDeserializationMessages messages,
        FuncGenSequenceSettings sequenceSettings);

    /// <summary>
    /// Creates an xml-file and saves this file in the chosen path.
    /// </summary>
    /// <param name="filePath">Path where the file should be saved.</param>
    /// <param name="sequenceSettings">The current settings of the sequence.</param>
    void CreateAndSaveXml(string filePath, IFuncGenSequenceSettings sequenceSettings);
}
