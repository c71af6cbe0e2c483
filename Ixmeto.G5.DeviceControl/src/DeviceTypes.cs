using System;

namespace Ixmeto.G5.DeviceControl
{
    [Serializable]
    public enum G5DeviceType
    {
        /// <summary>
        /// Values 200 and 201 give the numeric type for each board.
        /// </summary>
        Unknown = 0,
        ControllerBoard = 200,
        ConverterBoard = 201,

        // The names other parts use for the same types stand for the same numbers.
        Undefined = Unknown,
        None = Unknown,
        Controller = ControllerBoard,
        PoC = ControllerBoard,
        G5ControllerBoard = ControllerBoard,
        C200_01_ControllerBoard = ControllerBoard,
        Ctr = ControllerBoard,
        TC5RegulationBoard = ControllerBoard,
        XGX = ControllerBoard,
        G5_Performance = ControllerBoard,
        TopCon5System = ControllerBoard,
        Converter = ConverterBoard,
        PoConSim = ConverterBoard,
        G5ConverterBoard = ConverterBoard,
        C200_04_CONVERTER_BOARD = ConverterBoard,
        DcDcConv = ConverterBoard,
        TC5BasicPower = ConverterBoard,
        XGA = ConverterBoard,

        /// <summary>
        /// Types other parts tell apart that no login reports (they lie outside its 16-bit type
        /// number), so the connection refuses them like Unknown.
        /// </summary>
        IO = 0x10000,
        G5_Industrial = 0x10001,
        ConverterPwrStackerU3 = 0x10002,
    }

    /// <summary>
    /// Passes the affected connection so handlers can query its state.
    /// </summary>
    public delegate void ConnectionChangedDelegate(ITopConIo topConIo);
}
