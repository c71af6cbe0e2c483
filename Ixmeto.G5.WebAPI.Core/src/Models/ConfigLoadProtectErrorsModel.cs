using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models;

/// <summary>
/// Trip limits in V, A and W, with delays in ms, each group with its own enable flag. Defaults set
/// every limit and delay to zero while leaving each group active.
/// </summary>
[Description("This errorsModel holds all values that protect the device from exceeding some limit values.")]
public class ConfigLoadProtectErrorsModel
{
   /// <summary> Constructor: calls the init function.</summary>
   public ConfigLoadProtectErrorsModel()
   {
      // Runs before any deserialized values are applied, so fields missing from the JSON keep
      // these defaults.
      SetDefaultValues();
   }

   /// <summary> Sets all the values to default values.</summary>
   public void SetDefaultValues()
   {
      VoltageUpperErrorLimit = 0;
      VoltageLowerErrorLimit = 0;
      VoltageUpperErrorLimitDelay = 0;
      VoltageLowerErrorLimitDelay = 0;
      // Defaults to true even though both limits are zero. Whatever evaluates the limits decides
      // what an active group with zero limits means.
      VoltageLimitsActive = true;

      CurrentLowerErrorLimit = 0;
      CurrentUpperErrorLimit = 0;
      CurrentUpperErrorLimitDelay = 0;
      CurrentLowerErrorLimitDelay = 0;
      CurrentLimitsActive = true;

      PowerLowerErrorLimit = 0;
      PowerUpperErrorLimit = 0;
      PowerUpperErrorLimitDelay = 0;
      PowerLowerErrorLimitDelay = 0;
      PowerLimitsActive = true;
   }

   /// <summary> Voltage Control upper trip limit.</summary>
   [JsonProperty(nameof(VoltageUpperErrorLimit))]
   [Description("Upper voltage trip limit [V]")]
   public float VoltageUpperErrorLimit { get; set; }

   /// <summary> Voltage Control lower trip limit.</summary>
   [JsonProperty(nameof(VoltageLowerErrorLimit))]
   [Description("Lower voltage trip limit [V]")]
   public float VoltageLowerErrorLimit { get; set; }

   /// <summary> Voltage upper error delay in [ms].</summary>
   [JsonProperty(nameof(VoltageUpperErrorLimitDelay))]
   [Description("Delay in [ms] after which a upper voltage trip limit error is triggered.")]
   public float VoltageUpperErrorLimitDelay { get; set; }

   /// <summary> Voltage lower error delay in [ms].</summary>
   [JsonProperty(nameof(VoltageLowerErrorLimitDelay))]
   [Description("Delay in [ms] after which a lower voltage trip limit error is triggered.")]
   public float VoltageLowerErrorLimitDelay { get; set; }

   /// <summary> Voltage Limits active.</summary>
   [JsonProperty(nameof(VoltageLimitsActive))]
   [Description("Information whether the voltage limits active or not.")]
   public bool VoltageLimitsActive { get; set; }

   /// <summary> Curent Control upper trip limit.</summary>
   [JsonProperty(nameof(CurrentUpperErrorLimit))]
   [Description("Upper current trip limit [A]")]
   public float CurrentUpperErrorLimit { get; set; }

   /// <summary> Curent Control lower trip limit.</summary>
   [JsonProperty(nameof(CurrentLowerErrorLimit))]
   [Description("Lower current trip limit [A]")]
   public float CurrentLowerErrorLimit { get; set; }

   /// <summary> Current upper error limit delay in [ms].</summary>
   [JsonProperty(nameof(CurrentUpperErrorLimitDelay))]
   [Description("Delay in [ms] after which a upper current trip limit error is triggered.")]
   public float CurrentUpperErrorLimitDelay { get; set; }

   /// <summary> Current lower error limit delay in [ms].</summary>
   [JsonProperty(nameof(CurrentLowerErrorLimitDelay))]
   [Description("Delay in [ms] after which a lower current trip limit error is triggered.")]
   public float CurrentLowerErrorLimitDelay { get; set; }

   /// <summary> Current Limits active.</summary>
   [JsonProperty(nameof(CurrentLimitsActive))]
   [Description("Information whether the current limits active or not.")]
   public bool CurrentLimitsActive { get; set; }

   /// <summary> Power Control upper trip limit.</summary>   
   [JsonProperty(nameof(PowerUpperErrorLimit))]
   [Description("Upper power trip limit [W]")]
   public float PowerUpperErrorLimit { get; set; }

   /// <summary> Power Control lower trip limit.</summary>
   [JsonProperty(nameof(PowerLowerErrorLimit))]
   [Description("Lower power trip limit [W]")]
   public float PowerLowerErrorLimit { get; set; }

   /// <summary> Power upper error delay in [ms].</summary>
   [JsonProperty(nameof(PowerUpperErrorLimitDelay))]
   [Description("Delay in [ms] after which a upper power trip limit error is triggered.")]
   public float PowerUpperErrorLimitDelay { get; set; }

   /// <summary> Power lower error delay in [ms].</summary>
   [JsonProperty(nameof(PowerLowerErrorLimitDelay))]
   [Description("Delay in [ms] after which a lower power trip limit error is triggered.")]
   public float PowerLowerErrorLimitDelay { get; set; }

   /// <summary> Power Limits active.</summary>
   [JsonProperty(nameof(PowerLimitsActive))]
   [Description("Information whether the power limits active or not.")]
   public bool PowerLimitsActive { get; set; }
}
