/*
 * Adds to the common firmware version queries the Dsp, Pru, function generator and multi-unit
 * high-level protocol versions, each as a System.Version.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard
{
    public interface IControllerBoardFirmwareVersions : IFirmwareVersions
    {
        Version GetDspFirmwareVersion(byte callerId = 0);
        Version GetPruFirmwareVersion(byte callerId = 0);
        Version GetFunctionGeneratorVersion(byte callerId = 0);
        Version GetMultiUnitHighLevelProtocolVersion(byte callerId = 0);
    }
}
