/*
 * Hands out one shared TopCon5System through a lazily created SystemManager singleton.
 */
using System;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    // This class implements the singleton pattern (GoF).
    public class SystemManager : ISystemManager
    {
        private SystemManager()
        {
        }

        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the manager only once, even if threads race on
        /// first access.
        /// </summary>
        public static ISystemManager Instance => SystemInstance.Value;

        public ISystem GetSystem(
            ITopConIo topConIo, 
            ApplicationType applicationType
            )
        {
            // Only the first call's topConIo and applicationType are used; later calls return that
            // same system whatever they pass.
            if (_system == null)
            {
                _system = new TopCon5System(ValueItemFactory.Instance, ValueItemHelper.Instance, topConIo, applicationType);
            }
            return _system;
        }

        private ISystem _system;
        private static readonly Lazy<SystemManager> SystemInstance =
            new Lazy<SystemManager>(() => new SystemManager());
    }
}
