/*
 * Holds one snapshot of a device controller's state for the Control websocket: actual readings,
 * controller limits, reference values, the origin of each reference, the active control modes and
 * the function generator's state. Every instance starts in the disconnected state because the
 * constructor calls SetDefaultValues, and callers can call it again to reset an instance in place.
 * Newtonsoft maps each property to the JSON name fixed by its JsonProperty attribute. Equals,
 * GetHashCode and the == and != operators compare two snapshots by value rather than by reference.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Ixmeto.G5.WebAPI.Core.Models.FuncGen;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    /// DescriptionAttribute only stores its text as metadata that reflection can read, and
    /// Newtonsoft ignores it, so editing a description never changes the JSON. Every property has a
    /// public setter and the class is not sealed, so any code holding an instance, or a derived
    /// type, can change every property after construction.
    /// </summary>
    [Description("Represents the data that is streamd over the Control websocket.")]
    public class ControlModel
    {
        /// <summary>
        /// Newtonsoft deserialization goes through this parameterless constructor. Any property
        /// absent from the incoming JSON therefore keeps the default set here rather than the
        /// type's zero value.
        /// </summary>
        public ControlModel()
        {
            // SetDefaultValues is not virtual, so this call runs the version declared here even
            // when a derived type is being constructed. A derived constructor body runs only after
            // these defaults are in place.
            SetDefaultValues();
        }
        #region Enumerables
        /// <summary>
        /// The numbers are assigned explicitly. Newtonsoft writes enums as their integer values
        /// unless a string converter is configured, and GetHashCode mixes them in as ints.
        /// Renumbering a member changes what clients receive.
        /// </summary>
        [Description("Different control modes.")]
        public enum ControlMode
        {
            [Description("Undefined. No connection to the G5 device")]
            Undefined = 0,
            [Description("Voltage controlled mode.")]
            VoltageControlled = 1,
            [Description("Current contolled mode.")]
            CurrentControlled = 2,
            [Description("Power controlled mode.")]
            PowerControlled = 3,
            /// <summary>
            /// Nothing in this class ties EquipmentUnderTestControlMode to this member.
            /// ActControlMode and EquipmentUnderTestControlMode can hold any combination; only the
            /// descriptions say the second one matters for resistance control.
            /// </summary>
            [Description("Resistance controlled mode.")]
            ResistanceControlled = 4
        }
        /// <summary>
        /// ConstantZero holds 0, the default of the enum type, yet its text describes the
        /// disconnected case. Assignments that mean "unknown" must use it explicitly, because
        /// SetDefaultValues uses TalkInterface for the sources it sets.
        /// </summary>
        [Description("Defines the source that sets the reference value.")]
        public enum ReferenceValueOrigin
        {
            [Description("Undefined. No connection to the G5 device")]
            ConstantZero = 0,
            [Description("Reference value is controlled by the analog or the digital interface.")]
            AnalogDigitalInterface = 1,
            /// <summary>
            /// The \n escape puts a real line break into the stored description text, so anything
            /// that displays it shows two lines.
            /// </summary>
            [Description("Reference value is controlled by the Talk Interface.\nThis can be the G5.Control, the G5.HMI, the .Net API or the WebAPI.")]
            TalkInterface = 2,
            [Description("Reference value is controlled by the function generator running on the G5 device.")]
            FunctionGenerator = 3,
            [Description("Reference value is controlled by a HIL (hardware in the loop) system.")]
            Hil = 4,
        }
        /// <summary>
        /// The members share numbers with the first three members of ControlMode, but the types are
        /// distinct, so moving a value between them needs an explicit cast that maps by number.
        /// (EutControlMode)ControlMode.CurrentControlled gives CurrentControlled, which is 2, while
        /// (EutControlMode)ControlMode.PowerControlled gives an unnamed 3.
        /// </summary>
        [Description("If the ControlMode is set to ResistanceControlled, an additional Information is needed to define the G5 device's behaviour.")]
        public enum EutControlMode
        {
            [Description("Undefined. No connection to the G5 device")]
            Undefined = 0,
            [Description("To achieve resistance reference value, the voltage will be adjusted.")]
            VoltageControlled = 1,
            [Description("To achieve resistance reference value, the current will be adjusted.")]
            CurrentControlled = 2,
        }
        /// <summary>
        /// Members come in threes per quantity, minimum then set then maximum: voltage 1 to 3,
        /// current 4 to 6, power 7 to 9. Resistance has only the set state, 10.
        /// </summary>
        [Description("Different states that the controller can have")]
        public enum ControllerStatus
        {
            /// <summary>
            /// Off is 0, the enum default, so a ControllerStatus that is never assigned reads as
            /// Off. SetDefaultValues also assigns it explicitly, which matters when it resets a
            /// used instance.
            /// </summary>
            [Description("No controller is active")]
            Off = 0,
            [Description("The minimal voltage is reached.")]
            VoltageControlMinimum = 1,
            [Description("The actual voltage reference value is controlled.")]
            VoltageControlSet = 2,
            [Description("The maximal voltage is reached.")]
            VoltageControlMaximum = 3,

            [Description("The minimal current is reached.")]
            CurrentControlMinimum = 4,
            [Description("The actual current reference value is controlled.")]
            CurrentControlSet = 5,
            [Description("The maximal current is reached.")]
            CurrentControlMaximum = 6,

            [Description("The minimal power is reached.")]
            PowerControlMinimum = 7,
            [Description("The actual power reference value is controlled.")]
            PowerControlSet = 8,
            [Description("The maximal power is reached.")]
            PowerControlMaximum = 9,

            /// <summary>
            /// Resistance has no minimum or maximum state, so 10 is the highest named value. An
            /// integer of 11 or more cast to this type has no name, and ToString then returns its
            /// digits.
            /// </summary>
            [Description("The actual resistance reference value is controlled.")]
            ResistanceControlSet = 10,
        }
        #endregion

        #region Voltage Data
        /// <summary>
        /// Each JSON name is pinned with JsonProperty, so renaming a C# property keeps the name
        /// clients see. Editing the string here changes the wire format.
        /// </summary>
        [JsonProperty("ActualVoltage")]
        [Description("Actual Voltage [V]")]
        public float ActualVoltage { get; set; }
        /// <summary>
        /// The float and its formatted string are separate properties, and nothing in the class
        /// keeps them in step. Code that updates ActualVoltage leaves this text unchanged until the
        /// string is assigned as well.
        /// </summary>
        [JsonProperty("ActualVoltageSignificantDigits")]
        [Description("Actual Voltage [V] formatted with the significant digits")]
        public string ActualVoltageSignificantDigits { get; set; }
        /// <summary>
        /// ActualSenseVoltage is a separate reading from ActualVoltage. The model derives neither
        /// value from the other and keeps each one exactly as it was set.
        /// </summary>
        [JsonProperty("ActualSenseVoltage")]
        [Description("Actual Sense Voltage [V]")]
        public float ActualSenseVoltage { get; set; }
        [JsonProperty("ActualSenseVoltageSignificantDigits")]
        [Description("Actual Sense Voltage [V] formatted with the significant digits")]
        public string ActualSenseVoltageSignificantDigits { get; set; }
        /// <summary>
        /// No setter checks that VoltageLowerLimit stays at or below VoltageUpperLimit, or that
        /// ReferenceVoltage lies between them. After SetDefaultValues all three are 0, so the lower
        /// limit, upper limit and reference coincide.
        /// </summary>
        [JsonProperty("VoltageUpperLimit")]
        [Description("Upper Limit for Voltage Controller [V]")]
        public float VoltageUpperLimit { get; set; }
        [JsonProperty("VoltageLowerLimit")]
        [Description("Lower Limit for Voltage Controller [V]")]
        public float VoltageLowerLimit { get; set; }
        [JsonProperty("ReferenceVoltage")]
        [Description("Reference Voltage set [V]")]
        public float ReferenceVoltage { get; set; }
        /// <summary>
        /// Reference, minimum and maximum each carry their own origin, so one source can own the
        /// voltage reference while another owns a limit. The same three-way split repeats for
        /// current and power.
        /// </summary>
        [JsonProperty("ReferenceVoltageSource")]
        [Description("Defines who controls the voltage reference value")]
        public ReferenceValueOrigin ReferenceVoltageSource { get; set; }
        [JsonProperty("ReferenceVoltageMinimumSource")]
        [Description("Defines who controls the minimum voltage reference value")]
        public ReferenceValueOrigin ReferenceVoltageMinimumSource { get; set; }
        [JsonProperty("ReferenceVoltageMaximumSource")]
        [Description("Defines who controls the maximum voltage reference value")]
        public ReferenceValueOrigin ReferenceVoltageMaximumSource { get; set; }
        /// <summary>
        /// VoltageSensingActive and SenseVoltageLimitActive are independent flags. Setting one
        /// leaves the other unchanged.
        /// </summary>
        [JsonProperty("VoltageSensingActive")]
        [Description("Tells whether the voltage sensing is active or not.")]
        public bool VoltageSensingActive { get; set; }
        [JsonProperty("SenseVoltageLimitActive")]
        [Description("Information whether the sense voltage limit is active.")]
        public bool SenseVoltageLimitActive { get; set; }
        /// <summary>
        /// There is one modulation flag per quantity, for voltage, current, power and load
        /// resistance, and SetDefaultValues resets each of them to false.
        /// </summary>
        [JsonProperty("VoltageControlModulationEnabled")]
        [Description("Information whether voltage is modulated when it's controlled by the analog interface.")]
        public bool VoltageControlModulationEnabled { get; set; }
        #endregion

        #region Current Data
        /// <summary>
        /// Unlike voltage and power, current has no sense reading and no sense limit flag, so this
        /// section holds a single actual value and its formatted string.
        /// </summary>
        [JsonProperty("ActualCurrent")]
        [Description("Actual current [A]")]
        public float ActualCurrent { get; set; }
        [JsonProperty("ActualCurrentSignificantDigits")]
        [Description("Actual current [A] formatted with the significant digits")]
        public string ActualCurrentSignificantDigits { get; set; }

        /// <summary>
        /// CurrentUpperLimit is declared before CurrentLowerLimit, while SetDefaultValues assigns
        /// the lower one first. The order does not matter, because these auto-properties never read
        /// one another.
        /// </summary>
        [JsonProperty("CurrentUpperLimit")]
        [Description("Upper Limit for Current Controller [A]")]
        public float CurrentUpperLimit { get; set; }
        [JsonProperty("CurrentLowerLimit")]
        [Description("Lower Limit for Current Controller [A]")]
        public float CurrentLowerLimit { get; set; }
        [JsonProperty("ReferenceCurrent")]
        [Description("Reference Current [A]")]
        public float ReferenceCurrent { get; set; }
        [JsonProperty("ReferenceCurrentSource")]
        [Description("Defines who controls the current reference value")]
        public ReferenceValueOrigin ReferenceCurrentSource { get; set; }
        [JsonProperty("ReferenceCurrentMinimumSource")]
        [Description("Defines who controls the minimum current reference value")]
        public ReferenceValueOrigin ReferenceCurrentMinimumSource { get; set; }
        [JsonProperty("ReferenceCurrentMaximumSource")]
        [Description("Defines who controls the maximum current reference value")]
        public ReferenceValueOrigin ReferenceCurrentMaximumSource { get; set; }
        [JsonProperty("CurrentControlModulationEnabled")]
        [Description("Information whether current is modulated when it's controlled by the analog interface.")]
        public bool CurrentControlModulationEnabled { get; set; }
        #endregion

        #region Power Data
        /// <summary>
        /// ActualPower and ActualSensePower mirror the voltage pair: two floats, each with its own
        /// formatted string. Neither is computed from voltage and current inside this class.
        /// </summary>
        [JsonProperty("ActualPower")]
        [Description("Actual Power [W]")]
        public float ActualPower { get; set; }
        [JsonProperty("ActualPowerSignificantDigits")]
        [Description("Actual Power [kW] formatted with the significant digits")]
        public string ActualPowerSignificantDigits { get; set; }
        [JsonProperty("ActualSensePower")]
        [Description("Actual Sense Power [W]")]
        public float ActualSensePower { get; set; }
        [JsonProperty("ActualSensePowerSignificantDigits")]
        [Description("Actual Sense Power [kW] formatted with the significant digits")]
        public string ActualSensePowerSignificantDigits { get; set; }
        /// <summary>
        /// As with voltage, the power limits and ReferencePower are plain floats with no range
        /// check. Negative values are stored unchanged.
        /// </summary>
        [JsonProperty("PowerUpperLimit")]
        [Description("Upper Limit for Power Controller [W]")]
        public float PowerUpperLimit { get; set; }
        [JsonProperty("PowerLowerLimit")]
        [Description("Lower Limit for  Power Controller [W]")]
        public float PowerLowerLimit { get; set; }
        [JsonProperty("ReferencePower")]
        [Description("Reference Power set [W]")]
        public float ReferencePower { get; set; }
        [JsonProperty("ReferencePowerSource")]
        [Description("Defines who controls the power reference value")]
        public ReferenceValueOrigin ReferencePowerSource { get; set; }
        [JsonProperty("ReferencePowerMinimumSource")]
        [Description("Defines who controls the minimum power reference value")]
        public ReferenceValueOrigin ReferencePowerMinimumSource { get; set; }
        [JsonProperty("ReferencePowerMaximumSource")]
        [Description("Defines who controls the power current reference value")]
        public ReferenceValueOrigin ReferencePowerMaximumSource { get; set; }
        [JsonProperty("SensePowerLimitActive")]
        [Description("Information whether the sense power limit is active.")]
        public bool SensePowerLimitActive { get; set; }
        [JsonProperty("PowerControlModulationEnabled")]
        [Description("Information whether power is modulated when it's controlled by the analog interface.")]
        public bool PowerControlModulationEnabled { get; set; }
        #endregion

        #region LoadResistance Data
        /// <summary>
        /// Load resistance has one origin, for its reference, and none for its limits. Voltage,
        /// current and power each carry reference, minimum and maximum origins.
        /// </summary>
        [JsonProperty("ActualLoadResistance")]
        [Description("Actual Resistance [Ω]")]
        public float ActualLoadResistance { get; set; }
        [JsonProperty("ActualLoadResistanceSignificantDigits")]
        [Description("Actual Resistance [Ω] formatted with the significant digits")]
        public string ActualLoadResistanceSignificantDigits { get; set; }
        [JsonProperty("ReferenceLoadResistance")]
        [Description("Reference Resistance [Ω]")]
        public float ReferenceLoadResistance { get; set; }
        [JsonProperty("LoadResistanceUpperLimit")]
        [Description("Upper Limit for the Reference Resistance [Ω]")]
        public float LoadResistanceUpperLimit { get; set; }
        [JsonProperty("LoadResistanceLowerLimit")]
        [Description("Lower Limit for the Reference Resistance [Ω]")]
        public float LoadResistanceLowerLimit { get; set; }
        [JsonProperty("ReferenceLoadResistanceSource")]
        [Description("Defines who controls the reference value of the load resistance")]
        public ReferenceValueOrigin ReferenceLoadResistanceSource { get; set; }
        [JsonProperty("LoadResistanceControlModulationEnabled")]
        [Description("Information whether loadResistance is modulated when it's controlled by the analog interface.")]
        public bool LoadResistanceControlModulationEnabled { get; set; }
        /// <summary>
        /// According to their descriptions, InternalResistance is in milliohms and
        /// InternalConductance in millisiemens, while the load resistance properties are in ohms.
        /// The model stores each value as given and converts none of them.
        /// </summary>
        [JsonProperty("InternalResistance")]
        [Description("Internal Load Resistance [mΩ]")]
        public float InternalResistance { get; set; }
        [JsonProperty("InternalResistanceSignificantDigits")]
        [Description("Internal Load Resistance [mΩ] formatted with the significant digits")]
        public string InternalResistanceSignificantDigits { get; set; }
        [JsonProperty("InternalResistanceSource")]
        [Description("Defines who controls the reference value of the internal resistance")]
        public ReferenceValueOrigin InternalResistanceSource { get; set; }
        /// <summary>
        /// InternalConductance is stored on its own and is not computed from InternalResistance.
        /// The two values relate only as far as the code that fills the model sets both.
        /// </summary>
        [JsonProperty("InternalConductance")]
        [Description("Internal conductance [mS]")]
        public float InternalConductance { get; set; }
        [JsonProperty("InternalConductanceSignificantDigits")]
        [Description("Internal conductance [mS] formatted with the significant digits")]
        public string InternalConductanceSignificantDigits { get; set; }
        [JsonProperty("InternalConductanceSource")]
        [Description("Defines who controls the reference value of the internal conductance")]
        public ReferenceValueOrigin InternalConductanceSource { get; set; }
        #endregion

        /// <summary>
        /// EnumDataType lets DataAnnotations validation reject an integer with no named member,
        /// such as 5, when the model is validated. Enum properties without this attribute accept
        /// any integer.
        /// </summary>
        [JsonProperty("ActControlMode")]
        [Description("Actual ControlMode\nSee ControlMode description for details")]
        [EnumDataType(typeof(ControlMode))]
        public ControlMode ActControlMode { get; set; }
        /// <summary>
        /// ControlModeSource records the origin of ActControlMode, using the same
        /// ReferenceValueOrigin values as the reference sources.
        /// </summary>
        [JsonProperty("ControlModeSource")]
        [Description("Defines who controls the controlmode")]
        public ReferenceValueOrigin ControlModeSource { get; set; }
        /// <summary>
        /// The value names the quantity the controller is holding and whether it sits at the
        /// minimum, the set point or the maximum. For example, 8 is PowerControlSet and 3 is
        /// VoltageControlMaximum.
        /// </summary>
        [JsonProperty("ActControllerStatus")]
        [Description("Information about the actual status of the controller.\nE.g. if a limit is reached, or if the controller is controlling a reference value.")]
        public ControllerStatus ActControllerStatus { get; set; }
        /// <summary>
        /// Same validation rule as ActControlMode; here 3 and above have no member and are
        /// rejected.
        /// </summary>
        [JsonProperty("EquipmentUnderTestControlMode")]
        [Description("Actual EutControlMode.\nSee EutControlMode description for details")]
        [EnumDataType(typeof(EutControlMode))]
        public EutControlMode EquipmentUnderTestControlMode { get; set; }
        /// <summary>
        /// SetDefaultValues does not assign this property. A new instance therefore starts at 0,
        /// which is ConstantZero, while the other source properties start at TalkInterface.
        /// </summary>
        [JsonProperty("EquipmentUnderTestControlModeSource")]
        [Description("Defines who controls the control mode of the EUT")]
        public ReferenceValueOrigin EquipmentUnderTestControlModeSource { get; set; }
        /// <summary>
        /// Both function generator enums are nested in FuncGenModel, so their names carry that type
        /// as a prefix. SetDefaultValues puts both at their Unknown member.
        /// </summary>
        [JsonProperty("ActualFuncGenState")]
        [Description("State of the function generator.")]
        public FuncGenModel.FuncGenState ActualFuncGenState { get; set; }
        [JsonProperty("FuncGenControlMode")]
        [Description("Describes which reference value the function generator will modulate.\nSee FuncGenControlModeType for more details")]
        public FuncGenModel.FuncGenControlModeType FuncGenControlMode { get; set; }

        /// <summary>
        /// Puts the model into the disconnected state: readings, limits and references 0, formatted
        /// strings "0.0", sources TalkInterface, modes Undefined, controller Off, function
        /// generator values Unknown. It is public, so a live instance can be reset in place.
        /// ActualLoadResistanceSignificantDigits, InternalResistanceSignificantDigits and
        /// InternalConductanceSignificantDigits are not assigned here and start as null.
        /// </summary>
        public void SetDefaultValues()
        {
            // Assignments follow the declaration groups voltage, current, power and load
            // resistance, then modes and function generator. No assignment reads another property,
            // so the order can change freely.
            ActualVoltage = 0;
            // The formatted strings start as "0.0" rather than null, so a client gets number-like
            // text before the first reading arrives.
            ActualVoltageSignificantDigits = "0.0";
            ActualSenseVoltage = 0;
            ActualSenseVoltageSignificantDigits = "0.0";
            SenseVoltageLimitActive = false;
            VoltageUpperLimit = 0;
            VoltageLowerLimit = 0;
            ReferenceVoltage = 0;
            ReferenceVoltageSource = ReferenceValueOrigin.TalkInterface;
            ReferenceVoltageMinimumSource = ReferenceValueOrigin.TalkInterface;
            ReferenceVoltageMaximumSource = ReferenceValueOrigin.TalkInterface;
            // VoltageSensingActive already starts false as the bool default. This explicit
            // assignment matters when SetDefaultValues is called again on an instance that has
            // been in use.
            VoltageSensingActive = false;
            VoltageControlModulationEnabled = false;

            ActualCurrent = 0;
            ActualCurrentSignificantDigits = "0.0";
            CurrentLowerLimit = 0;
            CurrentUpperLimit = 0;
            ReferenceCurrent = 0;
            ReferenceCurrentSource = ReferenceValueOrigin.TalkInterface;
            ReferenceCurrentMinimumSource = ReferenceValueOrigin.TalkInterface;
            ReferenceCurrentMaximumSource = ReferenceValueOrigin.TalkInterface;
            CurrentControlModulationEnabled = false;

            ActualPower = 0;
            ActualPowerSignificantDigits = "0.0";
            ActualSensePower = 0;
            ActualSensePowerSignificantDigits = "0.0";
            PowerLowerLimit = 0;
            PowerUpperLimit = 0;
            ReferencePower = 0;
            ReferencePowerSource = ReferenceValueOrigin.TalkInterface;
            ReferencePowerMinimumSource = ReferenceValueOrigin.TalkInterface;
            ReferencePowerMaximumSource = ReferenceValueOrigin.TalkInterface;
            SensePowerLimitActive = false;
            PowerControlModulationEnabled = false;

            ActualLoadResistance = 0;
            LoadResistanceUpperLimit = 0;
            LoadResistanceLowerLimit = 0;
            ReferenceLoadResistance = 0;
            ReferenceLoadResistanceSource = ReferenceValueOrigin.TalkInterface;
            InternalResistance = 0;
            InternalResistanceSource = ReferenceValueOrigin.TalkInterface;

            LoadResistanceControlModulationEnabled = false;
            InternalConductance = 0;
            InternalConductanceSource = ReferenceValueOrigin.TalkInterface;

            // Undefined for both modes together with Off for the controller is the combination the
            // enum descriptions tie to having no connection to the device.
            ActControlMode = ControlMode.Undefined;
            EquipmentUnderTestControlMode = EutControlMode.Undefined;
            ActControllerStatus = ControllerStatus.Off;
            ControlModeSource = ReferenceValueOrigin.TalkInterface;

            FuncGenControlMode = FuncGenModel.FuncGenControlModeType.Unknown;
            ActualFuncGenState = FuncGenModel.FuncGenState.Unknown;
        }

        /// <summary>
        /// Compares field by field with exact float equality and no tolerance, so readings that
        /// differ in the last bit count as different. Single.Equals treats two NaN values as equal,
        /// which a plain == would not. The argument must not be null; Equals(object) checks this
        /// before calling.
        /// </summary>
        protected bool Equals(ControlModel other)
        {
            // Terms are joined by &&, so evaluation stops at the first property that differs, and
            // term order affects only speed. Single.Equals compares with == before its NaN check,
            // so 0 and -0 count as equal. Each enum term calls Enum.Equals(object), which boxes
            // both values and returns true only for the same enum type and number. Because this
            // overload is protected, code outside the hierarchy that writes a.Equals(b) reaches
            // Equals(object), with its null and type checks.
            return ActualVoltage.Equals(other.ActualVoltage) &&
                   ActualSenseVoltage.Equals(other.ActualSenseVoltage) &&
                   VoltageUpperLimit.Equals(other.VoltageUpperLimit) &&
                   VoltageLowerLimit.Equals(other.VoltageLowerLimit) &&
                   ReferenceVoltage.Equals(other.ReferenceVoltage) &&
                   ReferenceVoltageSource.Equals(other.ReferenceVoltageSource) &&
                   ReferenceVoltageMinimumSource.Equals(other.ReferenceVoltageMinimumSource) &&
                   ReferenceVoltageMaximumSource.Equals(other.ReferenceVoltageMaximumSource) &&
                   VoltageSensingActive.Equals(other.VoltageSensingActive) &&
                   SenseVoltageLimitActive.Equals(other.SenseVoltageLimitActive) &&
                   VoltageControlModulationEnabled.Equals(other.VoltageControlModulationEnabled) &&
                   ActualCurrent.Equals(other.ActualCurrent) &&
                   ReferenceCurrent.Equals(other.ReferenceCurrent) &&
                   CurrentUpperLimit.Equals(other.CurrentUpperLimit) &&
                   CurrentLowerLimit.Equals(other.CurrentLowerLimit) &&
                   ReferenceCurrentSource.Equals(other.ReferenceCurrentSource) &&
                   ReferenceCurrentMinimumSource.Equals(other.ReferenceCurrentMinimumSource) &&
                   ReferenceCurrentMaximumSource.Equals(other.ReferenceCurrentMaximumSource) &&
                   CurrentControlModulationEnabled.Equals(other.CurrentControlModulationEnabled) &&
                   ActualPower.Equals(other.ActualPower) &&
                   ActualSensePower.Equals(other.ActualSensePower) &&
                   PowerUpperLimit.Equals(other.PowerUpperLimit) &&
                   PowerLowerLimit.Equals(other.PowerLowerLimit) &&
                   ReferencePower.Equals(other.ReferencePower) &&
                   ReferencePowerSource.Equals(other.ReferencePowerSource) &&
                   ReferencePowerMinimumSource.Equals(other.ReferencePowerMinimumSource) &&
                   ReferencePowerMaximumSource.Equals(other.ReferencePowerMaximumSource) &&
                   SensePowerLimitActive.Equals(other.SensePowerLimitActive) &&
                   PowerControlModulationEnabled.Equals(other.PowerControlModulationEnabled) &&
                   ActualLoadResistance.Equals(other.ActualLoadResistance) &&
                   ReferenceLoadResistance.Equals(other.ReferenceLoadResistance) &&
                   LoadResistanceUpperLimit.Equals(other.LoadResistanceUpperLimit) &&
                   LoadResistanceLowerLimit.Equals(other.LoadResistanceLowerLimit) &&
                   ReferenceLoadResistanceSource.Equals(other.ReferenceLoadResistanceSource) &&
                   LoadResistanceControlModulationEnabled.Equals(other.LoadResistanceControlModulationEnabled) &&
                   InternalResistance.Equals(other.InternalResistance) &&
                   InternalResistanceSource.Equals(other.InternalResistanceSource) &&
                   InternalConductance.Equals(other.InternalConductance) &&
                   InternalConductanceSource.Equals(other.InternalConductanceSource) &&
                   ActualFuncGenState.Equals(other.ActualFuncGenState) &&
                   FuncGenControlMode.Equals(other.FuncGenControlMode) &&
                   EquipmentUnderTestControlMode.Equals(other.EquipmentUnderTestControlMode) &&
                   ActControlMode.Equals(other.ActControlMode) &&
                   ControlModeSource.Equals(other.ControlModeSource) &&
                   ActControllerStatus.Equals(other.ActControllerStatus);
        }

        /// <summary>
        /// Uses GetType rather than an is test, so an instance of a derived type never equals a
        /// plain ControlModel, and a.Equals(b) agrees with b.Equals(a).
        /// </summary>
        public override bool Equals(object obj)
        {
            // A null argument returns false before any member is read, so x.Equals(null) never
            // throws.
            if (ReferenceEquals(null, obj)) return false;
            // The same reference returns true at once and skips the property-by-property
            // comparison.
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            // The cast cannot fail, because the line above ensured that obj has exactly this
            // instance's runtime type.
            return Equals((ControlModel)obj);
        }

        /// <summary>
        /// Multiplies the running value by the odd prime 397 and XORs in the next field. Every
        /// property is settable, so the hash changes whenever a property does. An instance must not
        /// be mutated while it is a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            // hashCode * 397 overflows after a few fields. unchecked makes it wrap silently even
            // when the project is compiled with overflow checking, where it would otherwise throw
            // OverflowException.
            unchecked
            {
                // Example of the wrap: if hashCode has reached 10,000,000, the next step computes
                // 3,970,000,000. That exceeds int.MaxValue (2,147,483,647) and wraps to
                // -324,967,296 before the XOR.
                int hashCode = ActualVoltage.GetHashCode();
                // A null formatted string contributes 0 instead of throwing
                // NullReferenceException.
                hashCode = (hashCode * 397) ^ (ActualVoltageSignificantDigits != null ? ActualVoltageSignificantDigits.GetHashCode() : 0);
                // Each step multiplies before it XORs, so earlier fields pass through more
                // multiplications. Swapping two lines, or inserting one, changes every hash value
                // even though the same fields are mixed in.
                hashCode = (hashCode * 397) ^ ActualSenseVoltage.GetHashCode();
                hashCode = (hashCode * 397) ^ (ActualSenseVoltageSignificantDigits != null ? ActualSenseVoltageSignificantDigits.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ VoltageUpperLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ VoltageLowerLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ ReferenceVoltage.GetHashCode();
                // An enum field contributes its underlying integer directly; for example,
                // TalkInterface adds 2.
                hashCode = (hashCode * 397) ^ (int)ReferenceVoltageSource;
                // Worked step: if hashCode is 1 before this line and the source is TalkInterface,
                // then 1 * 397 gives 397, and 397 ^ 2 gives 399, because bit 1 of 397 is clear.
                hashCode = (hashCode * 397) ^ (int)ReferenceVoltageMinimumSource;
                hashCode = (hashCode * 397) ^ (int)ReferenceVoltageMaximumSource;
                // bool.GetHashCode returns 1 for true and 0 for false, so each flag can flip at
                // most the lowest bit of the value it is XORed into.
                hashCode = (hashCode * 397) ^ VoltageSensingActive.GetHashCode();
                hashCode = (hashCode * 397) ^ SenseVoltageLimitActive.GetHashCode();
                hashCode = (hashCode * 397) ^ VoltageControlModulationEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ ActualCurrent.GetHashCode();
                hashCode = (hashCode * 397) ^ (ActualCurrentSignificantDigits != null ? ActualCurrentSignificantDigits.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CurrentUpperLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ CurrentLowerLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ ReferenceCurrent.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)ReferenceCurrentSource;
                hashCode = (hashCode * 397) ^ (int)ReferenceCurrentMinimumSource;
                hashCode = (hashCode * 397) ^ (int)ReferenceCurrentMaximumSource;
                hashCode = (hashCode * 397) ^ CurrentControlModulationEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ ActualPower.GetHashCode();
                hashCode = (hashCode * 397) ^ (ActualPowerSignificantDigits != null ? ActualPowerSignificantDigits.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ActualSensePower.GetHashCode();
                hashCode = (hashCode * 397) ^ (ActualSensePowerSignificantDigits != null ? ActualSensePowerSignificantDigits.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ PowerUpperLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ PowerLowerLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ ReferencePower.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)ReferencePowerSource;
                hashCode = (hashCode * 397) ^ (int)ReferencePowerMinimumSource;
                hashCode = (hashCode * 397) ^ (int)ReferencePowerMaximumSource;
                hashCode = (hashCode * 397) ^ SensePowerLimitActive.GetHashCode();
                hashCode = (hashCode * 397) ^ PowerControlModulationEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ ActualLoadResistance.GetHashCode();
                hashCode = (hashCode * 397) ^ ReferenceLoadResistance.GetHashCode();
                hashCode = (hashCode * 397) ^ LoadResistanceUpperLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ LoadResistanceLowerLimit.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)ReferenceLoadResistanceSource;
                hashCode = (hashCode * 397) ^ InternalResistance.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)InternalResistanceSource;
                hashCode = (hashCode * 397) ^ LoadResistanceControlModulationEnabled.GetHashCode();
                hashCode = (hashCode * 397) ^ InternalConductance.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)InternalConductanceSource;
                // For named members, ActControlMode contributes 0 to 4 and ActControllerStatus 0
                // to 10. An unnamed integer that arrived through JSON is mixed in the same way.
                hashCode = (hashCode * 397) ^ (int)ActControlMode;
                hashCode = (hashCode * 397) ^ (int)ControlModeSource;
                hashCode = (hashCode * 397) ^ (int)ActControllerStatus;
                hashCode = (hashCode * 397) ^ (int)EquipmentUnderTestControlMode;
                hashCode = (hashCode * 397) ^ (int)ActualFuncGenState;
                hashCode = (hashCode * 397) ^ (int)FuncGenControlMode;
                // Two instances whose properties are all equal yield the same number within one
                // process. Different instances can still share a number, because a 32-bit result
                // cannot be distinct for every combination of fields.
                return hashCode;
            }
        }

        /// <summary>
        /// Inside this class, a two-argument Equals call binds to the static object.Equals. It
        /// returns true when both operands are null and false when only one is. Otherwise it calls
        /// the Equals(object) override, so == never recurses into itself and never throws on null.
        /// </summary>
        public static bool operator ==(ControlModel left, ControlModel right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// C# requires != to be declared whenever == is. Defining it as the negation of the same
        /// call keeps a != b equal to !(a == b), including when one or both sides are null.
        /// </summary>
        public static bool operator !=(ControlModel left, ControlModel right)
        {
            return !Equals(left, right);
        }
    }
}
