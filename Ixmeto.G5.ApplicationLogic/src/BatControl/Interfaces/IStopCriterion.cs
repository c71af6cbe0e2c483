/*
 * A single stop condition compares a CompareCriterion with CompareValue using CompareOperator, and
 * carries a logical group number. SetCriterion sets all three comparison parts at once.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IStopCriterion
    {
        CompareCriterion CompareCriterion { get; set; }
        CompareOperator CompareOperator { get; set; }
        double CompareValue { get; set; }
        ushort LogicalGroupNumber { get; set; }
        void SetCriterion(CompareCriterion compareCriterion, CompareOperator compareOperator, double compareValue);
    }
}
