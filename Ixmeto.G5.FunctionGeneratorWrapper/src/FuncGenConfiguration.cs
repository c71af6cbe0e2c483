namespace Ixmeto.G5.FunctionGeneratorWrapper
{
    using Ixmeto.G5.Common;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Describes all parameters that can be defined for a <see cref="FunctionGeneratorData"/> <see cref="FunctionGeneratorData.FuncGenBlock"/>
    /// </summary>
    public class FuncGenBlockConfiguration 
    {
        /// <summary>
        /// The physical quantity which is used to determine amplitude, offset, and scale (in case manual scaling is disabled) 
        /// of this <see cref="FunctionGeneratorData.FuncGenBlock"/>
        /// </summary>
        public FunctionGeneratorPhysicalQuantity PhysicalValuePreset { get; set; }

        /// <summary>
        /// Base function executed during this <see cref="FunctionGeneratorData.FuncGenBlock"/>
        /// </summary>
        public Waveform BaseFunctionType { get; set; }

        /// <summary>
        /// If true, the scale of this <see cref="FunctionGeneratorData.FuncGenBlock"/> is set manually
        /// instead of being derived from <see cref="PhysicalValuePreset"/>.
        /// </summary>
        public bool ManualScalingEnable { get; set; }

        /// <summary>
        /// The number of times the <see cref="BaseFunctionType"/> is repeated.<br/>
        /// Must be at least 1.
        /// </summary>
        public uint BaseFunctionRepetitions { get; set; } = 1;

        /// <summary>
        /// The <see cref="FunctionGeneratorData.FuncGenBlock" /> outputs the current function generator value multiplied by the <see cref="PeakValue"/> plus the <see cref="Offset"/>.
        /// Thus, the <see cref="PeakValue"/> defines the magnitude of the final function generator output.
        /// If <see cref="FrequencySweepEnable"/> is true, the <see cref="PeakValue"/> is irrelevant.
        /// </summary>
        public float PeakValue { get; set; }

        /// <summary>
        /// This value will be added to the function generator value multiplied by the <see cref="PeakValue"/>.
        /// </summary>
        public float Offset { get; set; }

        /// <summary>
        /// The <see cref="FunctionGeneratorData.FuncGenBlock"/> will execute the <see cref="BaseFunctionType"/> with this frequency.<br/>
        /// If <see cref="FrequencySweepEnable"/> is true, the <see cref="Frequency"/> is irrelevant.
        /// </summary>
        public float Frequency { get; set; }

        /// <summary>
        /// For a square wave function: this value specifies the ratio between upper and lower length.
        /// </summary>
        public float Symmetry { get; set; }

        /// <summary>
        /// <para>
        /// This list contains x-y tuples to define the shape of an arbitrary waveform.
        /// All X values must be normalized between 0 and 1.<br/>
        /// All Y values define the shape of the waveform and must be within [-1, 1].
        /// This waveform will then be internally linearly interpolated.
        /// </para>
        /// <para>
        /// All other properties defining the functions shape (like <see cref="Symmetry"/>) are ignored.
        /// The <see cref="FunctionGeneratorData.FuncGenBlock"/> will execute the arbitrary waveform with the set <see cref="Frequency"/>, <see cref="PeakValue"/>, and <see cref="Offset"/>.
        /// If <see cref="FrequencySweepEnable"/> is true, the <see cref="Frequency"/> is irrelevant.
        /// If <see cref="PeakSweepEnable"/> is true, the <see cref="PeakValue"/> is irrelevant.
        /// </para>
        /// </summary>
        public List<Tuple<float, float>> DataPoints { get; set; }
        #region Arbitrary parameters

        /// <summary>
        /// Arbitrary function waveform is multiplied by: (1 + AAP * <see cref="AapInputScale"/>).
        /// The <see cref="AapInputFilterEnable"/> defines if AAP value should be filtered<br/>
        /// before it is multiplied with function generator value.<br/>
        /// This enables smooth AAP-Modulation of <see cref="Symmetry"/>.
        /// </summary>
        public bool AapInputFilterEnable { get; set; }

        /// <summary>
        /// The physical quantity used to filter the AAP input.
        /// </summary>
        public FunctionGeneratorPhysicalQuantity AapInputType { get; set; }

        /// <summary>
        /// Arbitrary function waveform is multiplied by: (1 + AAP * <see cref="AapInputScale"/>)
        /// This enables AAP-Modulation of <see cref="Symmetry"/>
        /// </summary>
        public float AapInputScale { get; set; }

        /// <summary>
        /// The filter cut-off frequency in Hertz
        /// </summary>
        public float AapInputFilterCutOffFrequency { get; set; }

        /// <summary>
        /// If set to true, exponential envelope is applied at the speed defined with <see cref="ExponentialEnvelopeTimeConstant"/> <br/>
        /// Enables exponential start of <see cref="Frequency"/> and <see cref="Symmetry"/>.
        /// </summary>
        public bool ExponentialEnvelopeEnable { get; set; }

        /// <summary>
        /// <para>
        /// The time of reaching approx. 63% of nominal epsilon/frequency value in seconds, if <see cref="ExponentialEnvelopeEnable"/> set to TRUE.
        /// </para>
        /// <para>
        /// Is related to the function generator cycle time. Higher Values result in slower rise time.
        /// </para>
        /// </summary>
        public float ExponentialEnvelopeTimeConstant { get; set; }

        /// <summary>
        /// Defaults to false, so a block requests no amplitude rectification unless this is set
        /// explicitly. It sits among the arbitrary parameters, next to the exponential envelope and
        /// ramp settings. No other property on this class reads or depends on it, so setting it
        /// does not change how PeakValue, Offset or the sweep settings are interpreted here.
        /// </summary>
        public bool RectifyAmplitudeEnable { get; set; }

        /// <summary>
        /// <para>
        /// The time in seconds the function takes to rise from 0 to the set <see cref="PeakValue"/>.
        /// Also, after this time the offset is added and thus the final output of the function is (<see cref="PeakValue"/> + <see cref="Offset"/>).
        /// </para>
        /// <para>
        /// Must be within [0, <see cref="FunctionGeneratorData.FuncGenBlock.BlockTime"/> / 2]
        /// </para>
        /// </summary>
        public float RampTime { get; set; }
        /// <summary>
        /// The time to execute the block once in seconds
        /// </summary>
        public float FuncGenCycleTimeInSeconds { get; set; }

        #endregion

        #region Sweep parameters
        /// <summary>
        /// If true, the base function's frequency changes over the sweep period from <see cref="FrequencySweepStartValue"/> to <see cref="FrequencySweepEndValue"/>.
        /// </summary>
        public bool FrequencySweepEnable { get; set; }
        /// <summary>
        /// If <see cref="FrequencySweepEnable"/> is true, the sweep starts at this frequency.
        /// </summary>
        public float FrequencySweepStartValue { get; set; }
        /// <summary>
        /// If <see cref="FrequencySweepEnable"/> is true, the sweep ends with this frequency.
        /// </summary>
        public float FrequencySweepEndValue { get; set; }
        /// <summary>
        /// If <see cref="FrequencySweepEnable"/> is true, and the <see cref="FrequencySweepTime"/> has passed<br/>
        /// the frequency goes back to the start value and restarts or returns to the end value
        /// </summary>
        public FrequencySweepEndBehavior FrequencySweepEndBehaviour { get; set; }
        /// <summary>
        /// If <see cref="FrequencySweepEnable"/> is true, and the <see cref="FrequencySweepTime"/> has passed<br/>
        /// this defines how the frequency should switch from end value to start value.
        /// </summary>
        public FunctionGeneratorSweepMode FrequencySweepMode { get; set; }
        /// <summary>
        /// The number of points in one frequency sweep.
        /// </summary>
        public ushort FrequencySweepPointsPerSweep { get; set; }
        /// <summary>
        /// The duration for staying at the same frequency over one cycle<br/>
        /// of the <see cref="Waveform"/> as specified by <see cref="FrequencySweepPeriodsPerPoint"/>
        /// </summary>
        public float FrequencySweepDwellTimePerPoint { get; set; }
        /// <summary>
        /// The duration for staying at the same frequency over <see cref="FrequencySweepPeriodsPerPoint"/> cycles<br/>
        /// of the <see cref="Waveform"/> as specified by <see cref="FrequencySweepPeriodsPerPoint"/>
        /// </summary>
        public ushort FrequencySweepPeriodsPerPoint { get; set; }
        /// <summary>
        /// Defines how to stay on a single frequency during a frequency sweep in terms of time or cycles<br/>
        /// of the <see cref="Waveform"/>
        /// </summary>
        public FunctionGeneratorSweepDwellMode FrequencySweepDwellMode { get; set; }
        /// <summary>
        /// The time the whole frequency sweeping should take in seconds

        /// </summary>
        public float FrequencySweepTime { get; set; }

        /// <summary>
        /// If true, the base function's <see cref="PeakValue"/> changes over the sweep period from <see cref="PeakSweepStartValue"/> to <see cref="PeakSweepEndValue"/>.
        /// </summary>
        public bool PeakSweepEnable { get; set; }
        /// <summary>
        /// If <see cref="PeakSweepEnable"/> is true, the sweep starts at this <see cref="PeakValue"/>.
        /// </summary>
        public float PeakSweepStartValue { get; set; }
        /// <summary>
        /// If <see cref="PeakSweepEnable"/> is true, the sweep ends with this <see cref="PeakValue"/>.
        /// </summary>
        public float PeakSweepEndValue { get; set; }
        /// <summary>
        /// If <see cref="PeakSweepEnable"/> is true, and the <see cref="PeakSweepTime"/> has passed<br/>
        /// the <see cref="PeakValue"/> goes back to the start value and restarts or returns to the end value
        /// </summary>
        public PeakSweepEndBehavior PeakSweepEndBehaviour { get; set; }
        /// <summary>
        /// If <see cref="PeakSweepEnable"/> is true, this defines the sweep mode of the <see cref="PeakValue"/>.
        /// </summary>
        public FunctionGeneratorSweepMode PeakSweepMode { get; set; }
        /// <summary>
        /// The number of points in one <see cref="PeakValue"/> sweep.
        /// </summary>
        public ushort PeakSweepPointsPerSweep { get; set; }
        /// <summary>
        /// The duration for staying at the same <see cref="PeakValue"/> over one cycle<br/>
        /// of the <see cref="Waveform"/>
        /// </summary>
        public float PeakSweepDwellTimePerPoint { get; set; }
        /// <summary>
        /// The time the whole <see cref="PeakValue"/> sweeping should take in seconds
        /// </summary>
        public float PeakSweepTime { get; set; }
        #endregion


        /// <summary>
        /// The time the base function is executed in seconds.
        /// If one waveform needs multiple cycles to complete, a longer <see cref="BlockTime"/> is recommended to complete the full waveform.
        /// Also if <see cref="FrequencySweepEnable"/> is true, and the <see cref="Frequency"/> is below 1, a longer <see cref="BlockTime"/> is recommended!
        /// </summary>
        public float BlockTime { get; set; }
    }

    /// <summary>
    /// Describes all parameters that can be defined for a <see cref="FunctionGeneratorData"/> <see cref="FunctionGeneratorData.FuncGenSequence"/>
    /// </summary>
    public class FuncGenSequenceConfiguration
    {
        /// <summary>
        /// The function generator sequence covers all <see cref="FunctionGeneratorData.FuncGenBlock"/>s one after another.
        /// Depending on this <see cref="SequenceFinishBehaviour"/>, after finishing the last <see cref="FunctionGeneratorData.FuncGenBlock"/> of the sequence, the sequence can be<br/>
        /// restarted from the beginning
        /// </summary>
        public uint BlockRepetitions { get; set; } = 1;
        /// <summary>
        /// Time to wait between two repetitions of a sequence
        /// </summary>
        public float DelayBetweenBlockRepetitions { get; set; }
        /// <summary>
        /// When finishing the last block of the sequence the function generator can<br/>
        /// switch to hold the last value or reset to start from beginning.
        /// </summary>
        public FunctionGeneratorSequenceFinishBehaviour SequenceFinishBehaviour { get; set; }
    }
}
