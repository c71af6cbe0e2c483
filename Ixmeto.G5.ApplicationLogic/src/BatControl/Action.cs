using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;

namespace Ixmeto.G5.ApplicationLogic.BatControl;
/// <summary>
/// Specifies which action to perform for a particular step or sequence of actions.
/// </summary>
public class Action : Interfaces.IAction
{
    /// <summary>
    /// Creates a IElementID that contains the 
    /// A primary id, a secondary id = 0 and a primary id = 0
    /// </summary>
    public Interfaces.IElementID ElementID { get; } = new ElementID();

    /// <summary>
    /// The function of the action to perform.
    /// </summary>
    public ActionFunction Function { get; set; }

    /// <summary>
    /// Whether the action runs before its block (PreAction, the default)
    /// or after the block has completed (PostAction).
    /// </summary>
    public ActionType ActionType { get; set; } = ActionType.PreAction;

    /// <summary>
    /// The action argument (the value to be applied)
    /// </summary>
    public Dictionary<ActionFunctionArgumentID, double> ActionArgumentValueTable { get; set; } = new Dictionary<ActionFunctionArgumentID, double>();
}
