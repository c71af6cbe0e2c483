/*
 * Declares getters and setters for an action's type, function and argument IDs with float values.
 * Action IDs come back as short, and the argument ID getters return the read enum, whose -1 member
 * the setter's enum does not have.
 */
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using System.Runtime.CompilerServices;

namespace Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Interfaces
{
    public interface IBatControlActionConfig
    {
        short GetFirstAction(byte callerId = 0);

        short GetNextAction(byte callerId = 0);

        void SetNewAction(byte callerId = 0);

        ActionType GetActionType(byte callerId = 0);

        void SetActionType(ActionType actionType, byte callerId = 0);

        ActionFunction GetActionFunction(byte callerId = 0);

        void SetActionFunction(ActionFunction function, byte callerId = 0);

        ActionFunctionArgumentIDRead GetActionFirstArgumentId(byte callerId = 0);

        ActionFunctionArgumentIDRead GetActionNextArgumentId(byte callerId = 0);

        void SetActionNewArgumentId(ActionFunctionArgumentID argumentId, byte callerId = 0);

        /// <summary>
        /// The value setter takes no argument ID, so its signature does not say which argument the
        /// value applies to.
        /// </summary>
        void SetActionArgumentValue(float argumentValue, byte callerId = 0);

        float GetActionArgumentValue(byte callerId = 0);
    }
}
