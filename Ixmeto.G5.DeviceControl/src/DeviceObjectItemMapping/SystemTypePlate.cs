namespace Ixmeto.G5.DeviceControl.DeviceObjectItemMapping
{
    /// <summary>
    /// The objects of the system type plate group under their short names; each value equals the
    /// matching <see cref="EFunctionObject"/>, so a cast to EFunctionObject finds the mapped object.
    /// </summary>
    public enum SystemTypePlate
    {
        QNominal_max = EFunctionObject.SystemMaximumNominalVoltage,
        QNominal_min = EFunctionObject.SystemMinimumNominalVoltage,
        I_max_Q1 = EFunctionObject.SystemMaximumCurrentQ1,
        I_max_Q4 = EFunctionObject.SystemMaximumCurrentQ4,
        P_max_Q1 = EFunctionObject.SystemNominalPowerQ1,
        P_max_Q4 = EFunctionObject.SystemNominalPowerQ4,
        Rin_max = EFunctionObject.SystemMaximumInternalResistance,
        Rin_min = EFunctionObject.SystemMinimumInternalResistance,
        Gin_max = EFunctionObject.SystemMaximumInternalConductance,
        Gin_min = EFunctionObject.SystemMinimumInternalConductance,
        R_load_max = EFunctionObject.SystemMaximumLoadResistance,
        R_load_min = EFunctionObject.SystemMinimumLoadResistance
    }
}
