using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using static Ixmeto.G5.DeviceControl.DeviceObjectItemMapping.DeviceObjectItemRepository;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

/// <summary>
/// Represents the buck current control.
/// </summary>
public sealed class BuckCurrentControl : BuckControl
{
    #region Constructor

    /// <summary>
    /// Constructor. Initializes a new instance of the <see cref="BuckCurrentControl"/> class.
    /// </summary>
    // ReSharper disable UnusedMember.Global
    public BuckCurrentControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
        ITopConIo topConIo, IBoard board)
        // ReSharper restore UnusedMember.Global
        : base(valueItemFactory, valueItemHelper, topConIo, board)
    {
        // The base constructor has already stored the factory, helper, I/O and board, so the
        // object items can be looked up here; the boolean result is ignored, so a failed lookup
        // leaves the instance constructed but without object items.
        InitObjectItems();
    }

    #endregion

    #region Public methods and operators

    /// <summary>
    /// Try to initialize the <see cref="IDeviceObjectItem"/> used to support this class.
    /// </summary>
    /// <exception cref="ValueItemException">Message contains error.</exception>
    public override bool InitObjectItems()
    {
        // All buck current lookups go through the BuckCurrent function group; the base overload
        // does the repository work.
        return InitObjectItems(EFunctionsGroups.BuckCurrent);
    }

    #endregion
}
