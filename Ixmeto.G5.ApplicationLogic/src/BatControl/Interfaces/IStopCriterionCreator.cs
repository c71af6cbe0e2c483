/*
 * A fluent builder for one stop criterion. The three setters, or SetCriterion for all three at
 * once, return the creator for chaining before CreateStopCriterion.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IStopCriterionCreator
    {
        IStopCriterionCreator SetCompareCriterion(CompareCriterion criterion);
        IStopCriterionCreator SetCompareOperator(CompareOperator @operator);
        IStopCriterionCreator SetCompareValue(double compareValue);
        IStopCriterionCreator SetCriterion(CompareCriterion criterion, CompareOperator @operator, double compareValue);
        IStopCriterion CreateStopCriterion();
    }
}
