using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Provides commands for the system.
    /// </summary>
    public sealed class SystemCommands : Commands
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="SystemCommands"/> for the specified TopCon object.
        /// </summary>
        /// <param name="valueItemHelper">Interface to systems value item helper and cache.</param>
        /// <param name="topConIo">Provides TopCon device IO functionality.</param>
        /// <param name="system">System instance.</param>
        public SystemCommands(IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system) :
            base(valueItemHelper, topConIo, system)
        {
            // This class adds no items of its own. The call only initializes the object items that
            // the base class defines.
            InitObjectItems();
        }
        #endregion

    }
}
