/*
 * Lists power units, with Undefined as 0 and thus the default value of any field of this type.
 */
using System;

namespace Ixmeto.Common.Functions
{
    /// <summary>
    /// The numbers are explicit, so stored or serialised values keep their meaning only while each
    /// number stays tied to its name.
    /// </summary>
    [Serializable()]
    public enum EPowerUnit
    {
        Undefined = 0,
        BoilerHorsepower = 1,
        BritishThermalUnitPerHour = 2,
        Decawatt = 3,
        Deciwatt = 4,
        ElectricalHorsepower = 5,
        Femtowatt = 6,
        Gigawatt = 7,
        HydraulicHorsepower = 8,
        KilobritishThermalUnitPerHour = 9,
        Kilowatt = 10,
        MechanicalHorsepower = 11,
        Megawatt = 12,
        MetricHorsepower = 13,
        Microwatt = 14,
        Milliwatt = 15,
        Nanowatt = 16,
        Petawatt = 17,
        Picowatt = 18,
        Terawatt = 19,
        Watt = 20,
    }
}
