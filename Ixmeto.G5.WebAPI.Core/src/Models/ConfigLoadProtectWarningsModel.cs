using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models;
/// <summary>
/// Warning limits with the same layout and defaults as the trip limits: zero limits and delays,
/// with every group active.
/// </summary>
[Description("This limitsModel holds all values that triggers warning when some values exeed a certain limit.")]
public class ConfigLoadProtectWarningsModel
{
   /// <summary> Constructor: calls the init function.</summary>
   public ConfigLoadProtectWarningsModel()
   {
      // Runs before deserialization fills in values, so properties absent from the JSON stay at
      // these defaults.
      SetDefaultValues();
   }

   /// <summary> Sets all the values to default values.</summary>
   public void SetDefaultValues()
   {
      VoltageUpperWarningLimit = 0;
      VoltageLowerWarningLimit = 0;
      VoltageUpperWarningLimitDelay = 0;
      VoltageLowerWarningLimitDelay = 0;
      // Warnings start active with zero limits, which is the same pattern as the trip model.
      VoltageWarningsActive = true;

      CurrentLowerWarningLimit = 0;
      CurrentUpperWarningLimit = 0;
      CurrentUpperWarningLimitDelay = 0;
      CurrentLowerWarningLimitDelay = 0;
      CurrentWarningsActive = true;

      PowerLowerWarningLimit = 0;
      PowerUpperWarningLimit = 0;
      PowerUpperWarningLimitDelay = 0;
      PowerLowerWarningLimitDelay = 0;
      PowerWarningsActive = true;
   }

   /// <summary> Voltage Control upper limit.</summary>
   [JsonProperty(nameof(VoltageUpperWarningLimit))]
   [Description("Upper voltage warning limit [V]")]
   public float VoltageUpperWarningLimit { get; set; }

   /// <summary> Voltage Control lower limit.</summary>
   [JsonProperty(nameof(VoltageLowerWarningLimit))]
   [Description("Lower voltage warning limit [V]")]
   public float VoltageLowerWarningLimit { get; set; }

   /// <summary> Voltage upper warning limit delay in [ms].</summary>
   [JsonProperty(nameof(VoltageUpperWarningLimitDelay))]
   [Description("Delay in [ms] after which a upper voltage limit warning is triggered.")]
   public float VoltageUpperWarningLimitDelay { get; set; }

   /// <summary> Voltage lower warning limit delay in [ms].</summary>
   [JsonProperty(nameof(VoltageLowerWarningLimitDelay))]
   [Description("Delay in [ms] after which a lower voltage limit warning is triggered.")]
   public float VoltageLowerWarningLimitDelay { get; set; }

   /// <summary> Voltage Warnings active.</summary>
   [JsonProperty(nameof(VoltageWarningsActive))]
   [Description("Information whether the voltage warnings active or not.")]
   public bool VoltageWarningsActive { get; set; }


   /// <summary> Curent Control upper limit.</summary>
   [JsonProperty(nameof(CurrentUpperWarningLimit))]
   [Description("Upper current warning limit [A]")]
   public float CurrentUpperWarningLimit { get; set; }

   /// <summary> Curent Control lower limit.</summary>
   [JsonProperty(nameof(CurrentLowerWarningLimit))]
   [Description("Lower current warning limit [A]")]
   public float CurrentLowerWarningLimit { get; set; }

   /// <summary> Current upper warning limit delay in [ms].</summary>
   [JsonProperty(nameof(CurrentUpperWarningLimitDelay))]
   [Description("Delay in [ms] after which a upper current limit warning is triggered.")]
   public float CurrentUpperWarningLimitDelay { get; set; }

   /// <summary> Current lower warning limit delay in [ms].</summary>
   [JsonProperty(nameof(CurrentLowerWarningLimitDelay))]
   [Description("Delay in [ms] after which a lower current limit warning is triggered.")]
   public float CurrentLowerWarningLimitDelay { get; set; }

   /// <summary> Current Warnings active.</summary>
   [JsonProperty(nameof(CurrentWarningsActive))]
   [Description("Information whether the current warnings active or not.")]
   public bool CurrentWarningsActive { get; set; }

   /// <summary> Power Control upper limit.</summary>
   [JsonProperty(nameof(PowerUpperWarningLimit))]
   [Description("Upper power warning limit [W]")]
   public float PowerUpperWarningLimit { get; set; }

   /// <summary> Power Control lower limit.</summary>
   [JsonProperty(nameof(PowerLowerWarningLimit))]
   [Description("Lower power warning limit [W]")]
   public float PowerLowerWarningLimit { get; set; }

   /// <summary> Power upper warning limit delay in [ms].</summary>
   [JsonProperty(nameof(PowerUpperWarningLimitDelay))]
   [Description("Delay in [ms] after which a upper power limit warning is triggered.")]
   public float PowerUpperWarningLimitDelay { get; set; }

   /// <summary> Power lower warning limit delay in [ms].</summary>
   [JsonProperty(nameof(PowerLowerWarningLimitDelay))]
   [Description("Delay in [ms] after which a lower power limit warning is triggered.")]
   public float PowerLowerWarningLimitDelay { get; set; }

   /// <summary> Power Warnings active.</summary>
   [JsonProperty(nameof(PowerWarningsActive))]
   [Description("Information whether the power warnings active or not.")]
   public bool PowerWarningsActive { get; set; }
}
