/*
 * A fluent builder for an OR stop-criterion branch. It adds actions and AND criteria singly or as
 * lists, each add returns the creator for chaining, and CreateOrStopCriterion returns the result.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces
{
    public interface IOrStopCriterionCreator
    {
        IOrStopCriterionCreator AddAction(IAction action);
        IOrStopCriterionCreator AddActions(List<IAction> actions);
        IOrStopCriterionCreator AddAndStopCriterion(IStopCriterion stopCriterion);
        IOrStopCriterionCreator AddAndStopCriteria(List<IStopCriterion> stopCriteria);
        IOrStopCriterion CreateOrStopCriterion();
    }
}
