/*
 * Captures the SystemManager singleton once and exposes it through an overridable virtual
 * property.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public class SystemManagerWrapper
    {
        public virtual ISystemManager SystemManagerInstance { get; }

        public SystemManagerWrapper()
        {
            SystemManagerInstance = SystemManager.Instance;
        }
    }
}
