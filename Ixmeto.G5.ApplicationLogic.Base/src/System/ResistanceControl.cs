using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.Base.System;

/// <summary>Application Logic of Resistance: class ResistanceControl</summary>
public sealed class ResistanceControl : ResistanceOutputControl
{
    /// <summary>
    /// Builds the resistance output control and binds its device object items to the resistance
    /// functions group at once.
    /// </summary>
    public ResistanceControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
        : base(valueItemFactory, valueItemHelper, topConIo, system)
    {
        // A failed lookup is not reported here; the fields stay null and later reads and writes
        // receive null items.
        InitObjectItems();
    }

    #region Overrides
    /// <summary>Initialization of device object items:
    /// \return true on success, false on failure</summary>
    public override bool InitObjectItems()
    {
        // common initialization
        return InitObjectItems(EFunctionsGroups._Resistance);
    }
    #endregion
}
