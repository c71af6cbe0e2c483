/*
 * Lists the functions a digital output can be assigned, numbered 0 to 18 with no gaps. None is 0,
 * so it is the default.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum DigitalOutputFunction
    {
        None = 0,
        UserDefined = 1,
        Error = 2,
        Warning = 3,
        Ready = 4,
        VoltageOn = 5,
        Run = 6,
        DcDischargeUnit = 7,
        /// <summary>
        /// The three versatile limit switches take the consecutive values 8 to 10.
        /// </summary>
        VersatileLimitSwitch1 = 8,
        VersatileLimitSwitch2 = 9,
        VersatileLimitSwitch3 = 10,
        FunctionGeneratorRamp = 11,
        MasterSlave = 12,
        InsulationMonitoringEnable = 13,
        NumberOfParallelDevicesMoreThanOne = 14,
        NumberOfSerialDevicesMoreThanOne = 15,
        ExternalFan = 16,
        ActiveInterfaceAssigned = 17,
        SoftwareControlled = 18,
    }
}
