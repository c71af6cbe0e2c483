// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl
{
    using Interfaces;
    using Base.System.BatControl.Enum;

    /// <summary>
    /// Implementation of the <see cref="IStopCriterion"/> instance.
    /// </summary>
    /// <inheritdoc />
    public class StopCriterion : IStopCriterion, IElementIdentification
    {
        /// <summary>
        /// Instance of <see cref="IElementID" /> used to identify an instance uniquely.
        /// </summary>
        /// <inheritdoc />
        public IElementID ElementID { get; } = new ElementID();
        /// <inheritdoc />
        public CompareCriterion CompareCriterion { get; set; }

        /// <inheritdoc />
        public CompareOperator CompareOperator { get; set; }

        /// <inheritdoc />
        public double CompareValue { get; set; }

        /// <inheritdoc />
        public void SetCriterion(CompareCriterion compareCriterion, CompareOperator compareOperator, double compareValue)
        {
            // Assigns all three fields together so a criterion is never left half-updated by this
            // call.
            CompareCriterion = compareCriterion;
            CompareOperator = compareOperator;
            CompareValue = compareValue;
        }

        /// <inheritdoc />
        public ushort LogicalGroupNumber { get; set; }
    }
}
