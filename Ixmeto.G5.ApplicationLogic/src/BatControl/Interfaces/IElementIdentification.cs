/*
 * Exposes an IElementID for any object that can be identified.
 */
namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IElementIdentification
{
    IElementID ElementID { get; }
}
