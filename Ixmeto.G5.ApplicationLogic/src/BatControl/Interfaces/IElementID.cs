/*
 * Pairs an application-side numeric ID and a firmware-side numeric ID, each with its own
 * tree-location string.
 */
namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IElementID
{
    short ApplicationID { get; set; }
    string ApplicationTreeLocationID { get; set; }
    short FirmwareID { get; set; }
    string FirmwareTreeLocationID { get; set; }
}
