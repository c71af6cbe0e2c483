/*
 * Fluent builder for stop criteria. Each setter writes onto one pending IStopCriterion and returns
 * the builder so calls can chain. CreateStopCriterion hands out that instance and starts a new
 * one, so the builder can be reused.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;


namespace Ixmeto.G5.ApplicationLogic.BatControl.Creator
{
    public class StopCriterionCreator : IStopCriterionCreator
    {
        /// <summary>
        /// Pending criterion that every setter changes until CreateStopCriterion swaps it out.
        /// </summary>
        private IStopCriterion _stopCriterion = new StopCriterion();

        public IStopCriterionCreator SetCompareCriterion(CompareCriterion criterion)
        {
            _stopCriterion.CompareCriterion = criterion;
            return this;
        }

        public IStopCriterionCreator SetCompareOperator(CompareOperator @operator)
        {
            _stopCriterion.CompareOperator = @operator;
            return this;
        }

        public IStopCriterionCreator SetCompareValue(double compareValue)
        {
            _stopCriterion.CompareValue = compareValue;
            return this;
        }

        public IStopCriterionCreator SetCriterion(CompareCriterion criterion, CompareOperator @operator, double compareValue)
        {
            _stopCriterion.SetCriterion(criterion, @operator, compareValue);
            return this;
        }

        public IStopCriterion CreateStopCriterion()
        {
            var criterion = _stopCriterion;
            // Swapping before returning keeps later setter calls from changing a criterion already
            // handed out; calling create twice in a row yields a new, unset StopCriterion.
            _stopCriterion = new StopCriterion();
            return criterion;
        }
    }
}
