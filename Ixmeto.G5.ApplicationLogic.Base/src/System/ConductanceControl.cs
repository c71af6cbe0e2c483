/*
 * Reuses the resistance output control logic for the conductance output, changing only which
 * functions group its device object items are looked up in.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    /// Conductance control implementation
    /// </summary>
    public sealed class ConductanceControl : ResistanceOutputControl
    {
        /// <summary>
        /// Local constructor.
        /// </summary>
        public ConductanceControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(valueItemFactory, valueItemHelper, topConIo, system)
        {
            // Runs after the base constructor, using the override below.
            InitObjectItems();
        }

        /// <summary>
        /// Retrieve object items.
        /// </summary>
        public override bool InitObjectItems()
        {
            // Delegates to the inherited overload with the ConductanceOutput group and returns its
            // result.
            return InitObjectItems(EFunctionsGroups.ConductanceOutput);
        }
    }
}
