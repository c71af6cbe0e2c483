/*
 * Declares stop criterion configuration. Criteria are created as OR or AND entries and then given
 * a compare criterion, an operator and a float value. The first and next getters return the read
 * enum, whose -1 member marks that no criterion is available, and the logic group number has only
 * a getter.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlStopCriterionConfig
    {
        CompareCriterionRead GetFirstStopCriterion(byte callerId = 0);

        CompareCriterionRead GetNextStopCriterion(byte callerId = 0);

        void SetNewOrStopCriterion(byte callerId = 0);

        void SetNewAndStopCriterion(byte callerId = 0);

        CompareCriterion GetStopCriterionCompareCriterion(byte callerId = 0);

        void SetStopCriterionCompareCriterion(CompareCriterion compareCriterion, byte callerId = 0);

        CompareOperator GetStopCriterionCompareOperator(byte callerId = 0);

        void SetStopCriterionCompareOperator(CompareOperator compareOperator, byte callerId = 0);

        float GetStopCriterionCompareValue(byte callerId = 0);

        void SetStopCriterionCompareValue(float compareValue, byte callerId = 0);

        ushort GetStopCriterionLogicGroupNumber(byte callerId = 0);
    }
}
