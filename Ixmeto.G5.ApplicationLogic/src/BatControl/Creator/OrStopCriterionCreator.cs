/*
 * Builds or-stop criteria through chained calls: actions and and-stop criteria are appended to the
 * lists of one pending OrStopCriterion, and CreateOrStopCriterion hands it out and starts a new
 * one.
 */
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Creator
{
    public class OrStopCriterionCreator : IOrStopCriterionCreator
    {
        private IOrStopCriterion _orStopCriterion = new OrStopCriterion();

        public IOrStopCriterionCreator AddAction(IAction action)
        {
            _orStopCriterion.Actions.Add(action);
            return this;
        }

        public IOrStopCriterionCreator AddActions(List<IAction> actions)
        {
            // A null list throws ArgumentNullException before anything is added. Otherwise each
            // item goes through AddAction, keeping the list order; AddAndStopCriteria follows the
            // same rule.
            if (actions == null)
            {
                throw new ArgumentNullException(nameof(actions), $"{nameof(actions)}' is null.");
            }

            foreach (var action in actions)
            {
                AddAction(action);
            }
            return this;
        }

        public IOrStopCriterionCreator AddAndStopCriterion(IStopCriterion stopCriterion)
        {
            _orStopCriterion.AndStopCriteria.Add(stopCriterion);
            return this;
        }

        public IOrStopCriterionCreator AddAndStopCriteria(List<IStopCriterion> stopCriteria)
        {
            if (stopCriteria == null)
            {
                throw new ArgumentNullException(nameof(stopCriteria), $"{nameof(stopCriteria)} is null.");
            }

            foreach (var stopCriterion in stopCriteria)
            {
                AddAndStopCriterion(stopCriterion);
            }
            return this;
        }

        /// <summary>
        /// Creates an OrStopCriterion instance with values of current IOrStopCriterionCreator
        /// </summary>
        /// <returns>OrStopCriterion instance</returns>
        public IOrStopCriterion CreateOrStopCriterion()
        {
             // Returns the instance filled so far and replaces the field, so later Add calls
             // cannot change a criterion that was already handed out.
             var returnOrCriterion = _orStopCriterion;  //copy
            _orStopCriterion = new OrStopCriterion();      //reset instance
            return returnOrCriterion;
        }
    }
}
