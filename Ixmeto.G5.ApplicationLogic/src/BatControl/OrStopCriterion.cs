// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl
{
    using Interfaces;
    using System.Collections.Generic;

    /// <summary>
    /// Implementation of the <see cref="IOrStopCriterion"/> instance.
    /// </summary>
    /// <inheritdoc />
    public class OrStopCriterion : IOrStopCriterion
    {
        /// <inheritdoc />
        public List<IAction> Actions { get; set; } = new List<IAction>();

        /// <inheritdoc />
        public List<IStopCriterion> AndStopCriteria { get; set; } = new List<IStopCriterion>();
    }
}
