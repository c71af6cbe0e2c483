using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models;

/// <summary>
/// Slope limits and quadrant mode. Each slope has its own active flag, and the defaults leave all
/// slope limits off.
/// </summary>
[Description("Represents the data that is streamd over the ConfigReferenceValueSettings websocket.")]
public class ConfigRefValueSettingsModel
{
   /// <summary> Quadrant modes (Bidirectional, Q1Only, Q4Only).</summary>
   [Description("Different quadrant modes.")]
   public enum QuadrantMode
   {
      /// <summary>
      /// A value of -1 marks a mode that was never read from the device. Bidirectional is 0, so a
      /// plain zero from a device or client means Bidirectional, not unknown.
      /// </summary>
      [Description("Undefined. No connection to the G5 device")]
      Undefined = -1,
      [Description("Bidirectional mode; Q1 and Q4 active.")]
      Bidirectional = 0,
      [Description("Only Q1 active (Source)")]
      Q1Only = 1,
      [Description("Only Q4 active (Sink)")]
      Q4Only = 2,
   }

   /// <summary> Constructor calls SetDefaultValues. </summary>
   public ConfigRefValueSettingsModel()
   {
      // Runs before deserialization, so a missing QuadrantModeSelection stays Undefined rather
      // than becoming 0.
      SetDefaultValues();
   }

   /// <summary>
   /// Set default values for the model
   /// </summary>
   public void SetDefaultValues()
   {
      MaxVoltageSlope = 0;
      MaxCurrentSlope = 0;
      MaxPowerSlope = 0;
      VoltageSlopeLimitActive = false;
      CurrentSlopeLimitActive = false;
      PowerSlopeLimitActive = false;
      // Undefined is set explicitly because default(QuadrantMode) would be 0, which is
      // Bidirectional.
      QuadrantModeSelection = QuadrantMode.Undefined;
   }

   /// <summary>
   /// Gets and sets voltage slope
   /// </summary>
   [JsonProperty(nameof(MaxVoltageSlope))]
   [Description("Max voltage slope [V/ms]")]
   public float MaxVoltageSlope { get; set; }

   /// <summary>
   /// Gets and sets voltage slope active
   /// </summary>
   [JsonProperty(nameof(VoltageSlopeLimitActive))]
   [Description("Information whether the voltage slope limit is active or not.")]
   public bool VoltageSlopeLimitActive { get; set; }

   /// <summary>
   /// Gets and sets current slope
   /// </summary>
   [JsonProperty(nameof(MaxCurrentSlope))]
   [Description("Max current slope [A/ms]")]
   public float MaxCurrentSlope { get; set; }

   /// <summary>
   /// Gets and sets current slope active
   /// </summary>
   [JsonProperty(nameof(CurrentSlopeLimitActive))]
   [Description("Information whether the current slope limit is active or not.")]
   public bool CurrentSlopeLimitActive { get; set; }

   /// <summary>
   /// Gets and sets power slope
   /// </summary>
   [JsonProperty(nameof(MaxPowerSlope))]
   [Description("Max power slope [kW/ms]")]
   public float MaxPowerSlope { get; set; }

   /// <summary>
   /// Gets and sets power slope active
   /// </summary>
   [JsonProperty(nameof(PowerSlopeLimitActive))]
   [Description("Information whether the power slope limit is active or not.")]
   public bool PowerSlopeLimitActive { get; set; }

   /// <summary>
   /// Gets and sets quadrant mode
   /// </summary>
   [JsonProperty(nameof(QuadrantModeSelection))]
   [Description("Information abou the device quadrant mode.\nSee QuadrantMode model description for details.")]
   public QuadrantMode QuadrantModeSelection { get; set; }
}
