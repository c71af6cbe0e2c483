using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models;

/// <summary>
/// Voltage sensing compensation and drop observation. Both are off by default, and every level and
/// delay is zero.
/// </summary>
[Description("This Model holds all values related to the sensing functionality.")]
public class ConfigSensingModel
{
   /// <summary> Constructor: calls the init function.</summary>
   public ConfigSensingModel()
   {
      // Runs before deserialization, so properties absent from the JSON stay at these defaults.
      SetDefaultValues();
   }

   /// <summary> Sets all the values to default values.</summary>
   public void SetDefaultValues()
   {
      VoltageSensingActive = false;
      MaxVoltageCompensation = 0f;
      // Drop observation has its own flag, separate from VoltageSensingActive.
      SensingDropObservationActive = false;
      MaxVoltageDropLevel = 0f;
      // The delay is a float in milliseconds, matching the delay fields of the limit models.
      MaxVoltageDropDelayMs = 0f;
   }

   /// <summary> Tells whether the voltage sensing is active or not. </summary>
   [JsonProperty(nameof(VoltageSensingActive))]
   [Description("Tells whether the voltage sensing is active or not.")]
   public bool VoltageSensingActive { get; set; }

   /// <summary> Max voltage compensation</summary>
   [JsonProperty(nameof(MaxVoltageCompensation))]
   [Description("Maximum voltage compensation in [V].")]
   public float MaxVoltageCompensation { get; set; }

   /// <summary> Tells whether the sensing observation is active or not. </summary>
   [JsonProperty(nameof(SensingDropObservationActive))]
   [Description("Tells whether the sensing observation is active or not.")]
   public bool SensingDropObservationActive { get; set; }

   /// <summary> Max Voltage drop observation level</summary>
   [JsonProperty(nameof(MaxVoltageDropLevel))]
   [Description("Maximum voltage drop level in [V].")]
   public float MaxVoltageDropLevel { get; set; }

   /// <summary> Max Voltage drop delays in ms</summary>
   [JsonProperty(nameof(MaxVoltageDropDelayMs))]
   [Description("Defines the delay in [ms] to trigger the max drop level.")]
   public float MaxVoltageDropDelayMs { get; set; }
}
