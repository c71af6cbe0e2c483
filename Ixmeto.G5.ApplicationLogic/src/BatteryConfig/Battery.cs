namespace Ixmeto.G5.ApplicationLogic.BatteryConfig;
/// <summary>
/// Represents a battery to be configured.
/// </summary>
public class Battery
{
    /// <summary>
    /// Gets or sets the name of the battery.
    /// </summary>
    public string BatteryName { get; set; }

    /// <summary>
    /// Gets or sets the nominal voltage of the battery.
    /// </summary>
    public float NominalVoltage { get; set; }

    /// <summary>
    /// Gets or sets the rated capacity of the battery.
    /// </summary>
    public float RatedCapacity { get; set; }

    /// <summary>
    /// Gets or sets the maximum voltage of the battery.
    /// </summary>
    public float VoltageMax { get; set; }

    /// <summary>
    /// Gets or sets the minimum voltage of the battery.
    /// </summary>
    public float VoltageMin { get; set; }

    /// <summary>
    /// Gets or sets the maximum current of the battery.
    /// </summary>
    public float CurrentMax { get; set; }

    /// <summary>
    /// Gets or sets the minimum current of the battery.
    /// </summary>
    public float CurrentMin { get; set; }

    /// <summary>
    /// Gets or sets the maximum power of the battery.
    /// </summary>
    public float PowerMax { get; set; }

    /// <summary>
    /// Gets or sets the minimum power of the battery.
    /// </summary>
    public float PowerMin { get; set; }

    /// <summary>
    /// Gets or sets the maximum voltage error level.
    /// </summary>
    public float MaxVoltageErrorLevel { get; set; }

    /// <summary>
    /// Gets or sets the minimum voltage error level.
    /// </summary>
    public float MinVoltageErrorLevel { get; set; }

    /// <summary>
    /// Gets or sets the maximum current error level.
    /// </summary>
    public float MaxCurrentErrorLevel { get; set; }

    /// <summary>
    /// Gets or sets the minimum current error level.
    /// </summary>
    public float MinCurrentErrorLevel { get; set; }

    /// <summary>
    /// Gets or sets the maximum power error level.
    /// </summary>
    public float MaxPowerErrorLevel { get; set; }

    /// <summary>
    /// Gets or sets the minimum power error level.
    /// </summary>
    public float MinPowerErrorLevel { get; set; }
}
