/*
 * Groups board-level test switches. Independent control, DC level, power board connection and test
 * mode each come as an enable or connect call, its opposite, and a query. VoltageOn and VoltageOff
 * have no query of their own; GetState returns a G5State instead.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public interface IConverterBoardTestControl
{
    bool EnableIndependentControl(byte callerId = 0);
    bool DisableIndependentControl(byte callerId = 0);
    bool IsIndependentControlEnabled(byte callerId = 0);
    
    bool EnableDcLevel(byte callerId = 0);
    bool DisableDcLevel(byte callerId = 0);
    bool IsDcLevelEnabled(byte callerId = 0);

    bool ConnectPowerBoard(byte callerId = 0);
    bool DisconnectPowerBoard(byte callerId = 0);
    bool IsPowerBoardConnected(byte callerId = 0);

    bool VoltageOn(byte callerId = 0);
    bool VoltageOff(byte callerId = 0);
    G5State GetState(byte callerId = 0); 

    bool EnableTestMode(byte callerId = 0);
    bool DisableTestMode(byte callerId = 0);
    bool IsTestModeEnabled(byte callerId = 0);
}
