/*
 * Lists the functions a digital input can be assigned, numbered 0 to 20 with no gaps. None is 0,
 * so it is the default value of this type.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public enum DigitalInputFunction
    {
        None = 0,
        ClearIncidents = 1,
        VoltageOn = 2,
        EnableSignal1 = 3,
        EnableSignal2 = 4,
        FunctionGenerator1 = 5,
        RequestActiveInterface = 6,
        EarthFaultError = 7,
        EarthFaultWarning = 8,
        /// <summary>
        /// Reserved takes 9, so the functions after it keep values 10 to 20.
        /// </summary>
        Reserved = 9,
        DcDischargeUnitTrigger = 10,
        ControlModeSelect1 = 11,
        ControlModeSelect2 = 12,
        EquipmentUnderTestControlModeSelect = 13,
        ParameterSetSelect1 = 14,
        ParameterSetSelect2 = 15,
        /// <summary>
        /// FunctionGenerator2 and FunctionGenerator3 take 16 and 17, apart from FunctionGenerator1
        /// at 5, so related functions are not numbered together.
        /// </summary>
        FunctionGenerator2 = 16,
        FunctionGenerator3 = 17,
        VehicleChargingSafety = 18,
        FunctionGeneratorEnable = 19,
        SoftwareControl = 20,
    }
}
