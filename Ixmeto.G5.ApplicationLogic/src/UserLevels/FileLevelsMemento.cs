using System;
using System.IO;
using System.Xml.Serialization;

namespace Ixmeto.G5.ApplicationLogic.UserLevels;

/// <summary>
/// Keeps the user level selection in a file, so that it is restored at the next start.
/// </summary>
public class FileLevelsMemento : ILevelsMemento
{
    private static readonly XmlSerializer Serializer = new(typeof(UserLevelSelectionDto));
    private readonly string _filePath;

    public FileLevelsMemento(string filePath)
    {
        _filePath = string.IsNullOrEmpty(filePath) ? throw new ArgumentException(nameof(filePath)) : filePath;
    }

    public void Save(UserLevelSelectionDto userLevelSelectionDto)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath))!);
        using var stream = File.Create(_filePath);
        Serializer.Serialize(stream, userLevelSelectionDto);
    }

    /// <returns>The stored selection, or null with the reason when there is none or it cannot be read.</returns>
    public UserLevelSelectionDto Restore(out string errorMessage)
    {
        errorMessage = string.Empty;
        try
        {
            using var stream = File.OpenRead(_filePath);
            return (UserLevelSelectionDto)Serializer.Deserialize(stream);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidOperationException)
        {
            errorMessage = e.Message;
            return null;
        }
    }

    public void Reset()
    {
        File.Delete(_filePath);
    }
}
