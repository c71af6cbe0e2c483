/*
 * One OR branch: its AndStopCriteria combine by AND, and it carries its own action list.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

public interface IOrStopCriterion
{
    List<IAction> Actions { get; set; }
    List<IStopCriterion> AndStopCriteria { get; set; }
}
