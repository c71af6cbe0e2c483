/*
 * Adds ushort hardware identifiers for the buck, DAB and PFC stages and a low-voltage hardware
 * query. It also adds an enable, disable and query trio for the variant ID check.
 */
using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardHardwareIdentification : IHardwareIdentification
{
    ushort GetBuckHardwareIdentifier(byte callerId = 0);
    ushort GetDabHardwareIdentifier(byte callerId = 0);
    ushort GetPfcHardwareIdentifier(byte callerId = 0);
    bool IsHardwareLowVoltage(byte callerId = 0);
    bool EnableVariantIdCheck(byte callerId = 0);
    bool DisableVariantIdCheck(byte callerId = 0);
    bool IsVariantIdCheckEnabled(byte callerId = 0);

}
