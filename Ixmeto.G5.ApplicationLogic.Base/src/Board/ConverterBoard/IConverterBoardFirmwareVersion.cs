/*
 * The alias pins Version to System.Version for the lookup-table version getter.
 */
using Version = System.Version;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardFirmwareVersion : IFirmwareVersions
{
    Version GetDabLookupTableVersion(byte callerId = 0);
}
