using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    /// <summary>
    /// Model to control the reference values of either the ReferenceVoltage
    /// the ReferencePower or the ReferenceCurrent.
    /// </summary>
    [Description("Model to control the reference values of either the ReferenceVoltage\nthe ReferencePower or the ReferenceCurrent.")]
    public class FuncGenModel
    {
        /// <summary>
        /// Describes which physical quantity is used as input for the Aap curve.
        /// </summary>
        [Description("Describes which reference value the function generator will modulate.")]
        public enum AapPhysicalQuantityInputType
        {
            /// <summary>
            /// Uses -1 so that the default value 0 of an uninitialized field is not a valid member
            /// either.
            /// </summary>
            [Description("Unknown.")]
            Unknown = -1,
            [Description("Use Voltage as Input type for the Aap curve.")]
            Voltage = 1,
            [Description("Use Current as Input type for the Aap curve.")]
            Current = 2,
            [Description("Use Power as Input type for the Aap curve")]
            Power = 3,
        }

        [JsonProperty(nameof(FuncGenControlMode))]
        [Description("Describes which reference value the function generator will modulate.\nSee FuncGenControlModeType for more details")]
        public FuncGenControlModeType FuncGenControlMode { get; set; }

        [JsonProperty(nameof(ActualFuncGenState))]
        [Description("State of the function generator.")]
        public FuncGenState ActualFuncGenState { get; set; }

        [JsonProperty(nameof(CycleTime))]
        [Description("FuncGen cycle time in [µs].\nThis is the time resolution that is used by the G5 device to calculate new reference values.")]
        public float CycleTime { get; set; }

        [JsonProperty(nameof(BaseFunction))]
        [Description("Defines the basic function for the function generator.\nSee BaseFunctionType for more details")]
        public BaseFunctionType BaseFunction { get; set; }

        [JsonProperty(nameof(PeakValue))]
        [Description("PeakValue of the selected waveform for the reference value.\nDepending on the actual FuncGenControlMode, its unit is [A], [V] or [W].")]
        public float PeakValue { get; set; }

        [JsonProperty(nameof(PeakSweepEnabled))]
        [Description("Peak sweep is enabled or disabled")]
        public bool PeakSweepEnabled { get; set; }

        [JsonProperty(nameof(PeakSweepParameters))]
        [Description("Parameters that define the peak sweep behaviour")]
        public PeakSweepParameters? PeakSweepParameters { get; set; }

        [JsonProperty(nameof(Frequency))]
        [Description("Frequency value of the selected waveform in [Hz]")]
        public float Frequency { get; set; }

        [JsonProperty(nameof(FrequencySweepEnabled))]
        [Description("Frequency sweep is enabled or disabled")]
        public bool FrequencySweepEnabled { get; set; }

        [JsonProperty(nameof(FrequencySweepParameters))]
        [Description("Parameters that define the frequency sweep behaviour")]
        public FrequencySweepParameters? FrequencySweepParameters { get; set; }

        [JsonProperty(nameof(Offset))]
        [Description("Offset value that is added to the resulting waveform.\nDepending on the actual FuncGenControlMode, its unit is [A], [V] or [W].")]
        public float Offset { get; set; }

        /// <summary>
        /// Expected range 0 to 100; nothing in this model enforces it.
        /// </summary>
        [JsonProperty(nameof(Symmetry))]
        [Description("Symmetry of the curveform  in [%]\n.Ratio between positive signal value and the period, like that for the positive\nsignal edge for the triangle, or the signal pulse for the rectangle\nValue range: 0 – 100%.\nThis applies only to waveforms 'Square' and 'Triangle'")]
        public float Symmetry { get; set; }

        /// <summary>
        /// Stored as uint, so negative repetition counts cannot be represented; 0 means endless.
        /// </summary>
        [JsonProperty(nameof(BaseFunctionRepetition))]
        [Description("Number of repetitions of the base function.\n0 = endless repetition.")]
        public uint BaseFunctionRepetition { get; set; }

        [JsonProperty(nameof(RampTime))]
        [Description("Time in [s] that is used to apply new value. Default is 0s (jump). ")]
        public float RampTime { get; set; }

        [JsonProperty(nameof(ExponentialEnvelopeTimeConstant))]
        [Description("Time in [s] time in which the amplitude decays exponentially. Default is 0s. ")]
        public float ExponentialEnvelopeTimeConstant { get; set; }

        /// <summary>Indicates if expnential envelope is enabled.</summary>
        [JsonProperty(nameof(ExponentialEnvelopeEnabled))]
        [Description("Indicates if expnential envelope is enabled.")]
        public bool ExponentialEnvelopeEnabled { get; set; }

        /// <summary>Filter frequency for the AAP curves [Hz].</summary>
        [JsonProperty(nameof(AapInputFilterCutOffFrequency))]
        [Description("Filter frequency for the AAP curves [Hz].")]
        public float AapInputFilterCutOffFrequency { get; set; }

        /// <summary>Indicates if the Aap Input filter is enabled.</summary>
        [JsonProperty(nameof(AapInputFilterEnabled))]
        [Description("Indicates if the Aap Input filter is enabled.")]
        public bool AapInputFilterEnabled { get; set; }

        /// <summary>Scaling for the AAP input [%].</summary>
        [JsonProperty(nameof(AapInputScale))]
        [Description("Scaling for the AAP input [%].")]
        public float AapInputScale { get; set; }

        /// <summary>Indicates if the manual scaling for the AAP and UD curves is enabled.</summary>
        [JsonProperty(nameof(ManualScalingEnabled))]
        [Description("Indicates if the manual scaling for the AAP and UD curves is enabled.")]
        public bool ManualScalingEnabled { get; set; }

        [JsonProperty(nameof(TriggerMode))]
        [Description("Event that starts the function generator.")]
        public FuncGenTrigger TriggerMode { get; set; }

        [JsonProperty(nameof(SequenceFinishedBehaviour))]
        [Description("State of the device output after the end of the function sequence.")]
        public FuncGenBehaviour SequenceFinishedBehaviour { get; set; }

        /// <summary>
        /// Also uint with 0 meaning endless, like BaseFunctionRepetition.
        /// </summary>
        [JsonProperty(nameof(BlockRepetitions))]
        [Description("Defines how many times the base function is repeated.\n0 = endless repetition.")]
        public uint BlockRepetitions { get; set; }

        /// <summary>
        /// Only meaningful when BlockRepetitions is not 1.
        /// </summary>
        [JsonProperty(nameof(DelayBetweenBlockRepetitions))]
        [Description("If the # BlockRepetitions is not set to 1, this defines the time that is added to the end of repeated base function.")]
        public float DelayBetweenBlockRepetitions { get; set; }

        [JsonProperty(nameof(SequenceAutoloadNumber))]
        [Description("This sequence number is automatically loaded at startup.")]
        public int SequenceAutoloadNumber { get; set; }

        /// <summary>
        /// This property has no JsonProperty attribute, unlike its neighbours, so Newtonsoft.Json
        /// serializes it under its own property name by default.
        /// </summary>
        [Description("Input value used to control the AAP curve. ")]
        public AapPhysicalQuantityInputType AapPhysicalQuantityInputValue { get; set; }

        /// <summary>Defines the window.</summary>
        [JsonProperty(nameof(PreviewTimeSettings))]
        [Description("Defines the window.")]
        public PreviewTime PreviewTimeSettings { get; set; }

        /// <summary>
        /// Derived from Frequency, so it is not serialized. With Frequency 50 Hz this gives 0.02 s;
        /// with the default Frequency of 0 the float division yields positive infinity, not an
        /// exception.
        /// </summary>
        [JsonIgnore()]
        public float PeriodTime { get { return 1 / Frequency; } }

        /// <summary>
        /// Describes the states of the function generator.
        /// </summary>
        [Description("Status of the function generator.")]
        public enum FuncGenState
        {
            /// <summary>
            /// Unknown function generator state. Not initialized.
            /// </summary>
            [Description("Unknown status - not initialized")]
            Unknown = -1,
            /// <summary>
            /// <para>Function generator doesn't work.</para>
            /// </summary>	
            [Description("The function generator does not run")]
            Disabled = 0,
            /// <summary>
            /// <para>The function generator is programmed and </para>
            /// <para>waiting for the configured trigger to start.</para>
            /// </summary>	
            [Description("The function generator is programmed and wait for the configured trigger to start.")]
            WaitingForTrigger = 1,
            /// <summary>
            /// <para>Function generator is currently running.</para>
            /// </summary>	
            [Description("Function generator is currently running.")]
            Running = 2,
            /// <summary>
            /// <para>The function generator is active but paused.</para>
            /// <para> Resume it to run.</para>
            /// </summary>	
            [Description("The function generator is active but paused. Resume it to run.")]
            Paused = 3
        }

        /// <summary>
        /// Commands to control the FuncGenState
        /// </summary>
        [Description("Commands to control the FuncGenState")]
        public enum FuncGenCommand
        {
            /// <summary>
            /// Command values start at 0 and are numbered explicitly, so reordering members does
            /// not change their wire values.
            /// </summary>
            [Description("Enables the function generator.\nAfter enabling the function generator, it waits for a trigger to start.\nEnters the WaitForTriggerState")]
            Enable = 0,
            [Description("Disable the function generator.\nThe function generator no longer waits for a trigger to run.\nEnters the Disabled State")]
            Disable = 1,
            [Description("Manually starts the function generator (manual start trigger signal).\nEnters the Running State")]
            ManualStart = 2,
            [Description("Stops the function generator.\nEnters the WaitingForTrigger State.")]
            ManualStop = 3,
            [Description("Pauses the function generator.\nEnters the Paused State.")]
            Pause = 4,

            [Description("Resumes the paused function generator.\nEnters the Running State")]
            Resume = 5
        }

        /// <summary>
        /// Describes which reference value the function generator will modulate.
        /// </summary>
        [Description("Describes which reference value the function generator will modulate.")]
        public enum FuncGenControlModeType
        {
            /// <summary>
            /// <para>FuncGen is not initialized.</para>
            /// </summary>
            [Description("Unknown. Currently no controlmode is active")]
            Unknown = 0,
            /// <summary>
            /// <para>Modulates the ref. voltage.</para>
            /// </summary>
            [Description("ReferenceVoltage is modulated")]
            Voltage = 1,
            /// <summary>
            /// <para>Modulates the ref. current.</para>
            /// </summary>
            [Description("ReferenceCurrent is modulated")]
            Current = 2,
            /// <summary>
            /// <para>Modulates the ref. power.</para>
            /// </summary>
            [Description("ReferencePower is modulated")]
            Power = 3
        }

        /// <summary>
        /// Describes the waveforms which are available for the signal shape of
        /// the standard waveform generator.
        /// </summary>
        [Description("Describes the base function types.")]
        public enum BaseFunctionType
        {
            /// <summary>
            /// <para>Uninitialized base function </para>
            /// </summary>
            [Description("Unknown waveform - not initialized")]
            Unknown = -1,
            /// <summary>
            /// <para>Continuous sine function.</para>
            /// </summary>
            [Description("Sine waveform")]
            Sine,
            /// <summary>
            /// <para>Rectified sine function.</para>
            /// </summary>
            [Description("Rectified Sine waveform")]
            RectifiedSine,
            /// <summary>
            /// <para>Constant square function.</para>
            /// </summary>
            [Description("Square waveform")]
            Square,
            /// <summary>
            /// <para>Continuous triangular function.</para>
            /// </summary>
            [Description("Triangle waveform")]
            Triangle,
            /// <summary>
            /// <para>Arbitrary function.</para>
            /// <para>User-Defined via puffer memory.</para>
            /// </summary>
            [Description("Userdefined waveform")]
            UserDefined,
            /// <summary>
            /// <para>Application area programming.</para>
            /// </summary>
            [Description("Application area programming waveform")]
            Aap,
            /// <summary>
            /// <para>Solar array simulation.</para>
            /// </summary>
            [Description("Solar array simulation curve")]
            Sas,
        }

        /// <summary>
        /// Describes the behaviour of the function generator after its function sequence has finished.
        /// </summary>
        [Description("State of the device output after the end of the function sequence.")]
        public enum FuncGenBehaviour
        {
            /// <summary>
            /// The function generator state is unknown.
            /// </summary>
            [Description("Unknown behaviour - not initialized")]
            Unknown = -1,
            /// <summary>
            /// <para>There is no energy flow between supply and load sides.</para>
            /// <para>The device switch off its supply voltage. </para>
            /// </summary>
            [Description(
                "No energy flow between supply and load sides.\nThe device / system switches off.")]
            VoltageOff = 0,
            /// <summary>
            /// <para>There is still the last value of the function sequence</para>
            /// <para> present on the device output. </para>
            /// </summary>
            [Description("The last value in the function sequence is present on th output.")]
            HoldLevel,

            /// <summary>
            /// <para>The function generator is switched off and there is the specified reference value </para>
            /// <para>of the active interface present at the device output.</para>
            /// </summary>
            [Description("The specified reference value of the active interface is used at the device output.")]
            StdInput,
        }




        /// <summary>
        /// Available Triggermodes for the G5 device.
        /// </summary>
        [Description("Event that starts the function generator.")]
        public enum FuncGenTrigger
        {
            /// <summary>
            /// The function generator state is unknown.
            /// </summary>
            [Description("Unknown activation mode - not initialized")]
            Unknown = -1,
            /// <summary>
            /// <para>A function sequence will be triggered directly if </para>
            /// <para>there is power on the device output.</para>
            /// </summary>
            [Description(
                "Function sequence is triggered as soon as there is power\npresent on the device output.")]
            VoltageOn = 0,
            /// <summary>
            /// <para>Manual activation, if the start menu button </para>
            /// <para>on the device is pressed.</para>
            /// </summary>
            [Description("Manual activation by pressing the start button.")]
            Manual,
            /// <summary>
            /// <para>Activation via 'high' level at pin 19 of the X105 interface.</para>
            /// </summary>
            [Description("A high level is present at pin 19 of the X105 interface.")]
            ExternalInput,
        }

        /// <summary>
        /// No Unknown member and no value 0, so a default-initialized field of this type holds an
        /// undefined value.
        /// </summary>
        public enum RecommendedPreviewType
        {
            Regular = 1,
            Envelope = 2
        }

        /// <summary>
        /// Set and get any value from this data model.
        /// </summary>
        public FuncGenModel()
        {
            // The constructor and SetDefaultValues share one code path, so a fresh model and a
            // reset model hold identical values.
            SetDefaultValues();
        }

        /// <summary>
        /// Public so an existing instance can be reset in place. Every enum goes to its Unknown
        /// member (-1, or 0 for FuncGenControlModeType), numbers to zero and both sweep parameter
        /// objects to null.
        /// </summary>
        public void SetDefaultValues()
        {
            ActualFuncGenState = FuncGenState.Unknown;
            TriggerMode = FuncGenTrigger.Unknown;
            SequenceFinishedBehaviour = FuncGenBehaviour.Unknown;
            FuncGenControlMode = FuncGenControlModeType.Unknown;
            BaseFunction = BaseFunctionType.Unknown;

            PeakValue = 0.0f;
            PeakSweepEnabled = false;
            // Leaves PeakSweepParameters null even when PeakSweepEnabled is later set to true, so
            // readers must check for null before use.
            PeakSweepParameters = null;
            Frequency = 0.0f;
            FrequencySweepEnabled = false;
            // The same null rule applies to FrequencySweepParameters.
            FrequencySweepParameters = null;
            Offset = 0.0f;
            Symmetry = 0.0f;

            AapInputFilterCutOffFrequency = 0.0f;
            AapInputScale = 0.0f;
            ManualScalingEnabled = false;

            BaseFunctionRepetition = 0;
            BlockRepetitions = 0;
            DelayBetweenBlockRepetitions = 0.0f;
            RampTime = 0.0f;
            ExponentialEnvelopeTimeConstant = 0.0f;
            CycleTime = 0.0f;
            AapPhysicalQuantityInputValue = AapPhysicalQuantityInputType.Unknown;

            SequenceAutoloadNumber = 0;

            ExponentialEnvelopeEnabled = false;
            AapInputFilterEnabled = false;

            // PreviewTimeSettings is the only member given a non-zero default: a window of 0.02 s
            // starting at 0 s, which matches one period at 50 Hz.
            PreviewTimeSettings = new PreviewTime { StartTime = 0, Duration = 0.02f };
        }

        /// <summary>
        /// Excluded from JSON, so a value set here is never sent to or read from a client.
        /// </summary>
        [JsonIgnore()]
        public uint NofScreenPixel { get; set; }
    }
}
