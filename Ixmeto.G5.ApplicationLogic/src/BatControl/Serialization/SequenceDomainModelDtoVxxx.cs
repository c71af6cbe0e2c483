/*
 * Holds a battery sequence domain model's settings, its block, action and or-stop criterion lists
 * and an element ID, next to read-only test properties with fixed values.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Serialization
{
    /// <summary>
    /// Representation of hypothetical next version Battery sequence domain model
    /// </summary>
    public class SequenceDomainModelDtoVxxx : IElementIdentification
    {
        //test
        public ushort SequenceNameMaxLength { get; } = 63;
        /// <summary>
        /// The test properties are get-only with initializers, so every instance reports the same
        /// values; for example, TestIntValue is -42 on each one.
        /// </summary>
        public double TestDoubleValue { get; } = 17.3;
        public int TestIntValue { get; } = -42;
        public string TestStringValue { get; } = string.Empty;
        public List<string> TestStringList { get; } = new List<string>();
        public bool TestBoolValue { get; }

        public IElementID ElementID { get; } = new ElementID();

        //impl
        public bool ContinuousProcessing { get; set; } = true;
        public uint Repetitions { get; set; } = 0;
        public SequenceStartMode SequenceStartMode { get; set; }
        public string SequenceName { get; set; } = string.Empty;
        /// <summary>
        /// The three lists are get-only: callers fill the list that comes with each instance
        /// instead of assigning a new one.
        /// </summary>
        public List<IBlock> Blocks { get; } = new List<IBlock>();
        public List<IAction> SequenceActions { get; } = new List<IAction>();
        public List<IOrStopCriterion> SequenceOrStopCriteria { get; } = new List<IOrStopCriterion>();
    }
}
