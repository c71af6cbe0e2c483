/*
 * Three-way serializable state whose implicit values 0, 1 and 2 follow the declared order.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using global::System;

    [Serializable]
    public enum HighCapacityState
    {
        Disabled,
        Enabled,
        Transition
    }
}
