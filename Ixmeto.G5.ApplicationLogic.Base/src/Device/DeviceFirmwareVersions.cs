using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
  /// <summary>
  /// This class provides firmware versions on device level.
  /// </summary>
  public sealed class DeviceFirmwareVersions : FirmwareVersionsOverview, IFirmwareVersionsOverview
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceFirmwareVersions"/> class.
    /// </summary>
    /// <param name="valueItemHelper">The value item helper.</param>
    /// <param name="topConIo">The TopCon IO.</param>
    /// <param name="device">The device.</param>
    public DeviceFirmwareVersions(IValueItemHelper valueItemHelper,
      ITopConIo topConIo,
      IDevice device) : base(valueItemHelper, topConIo, device)
    {
      // Runs the lookup right away, so the versions can be used as soon as the instance exists.
      InitObjectItems();
    }

    /// <inheritdoc />
    public override bool InitObjectItems()
    {
      // Success does not depend on what the base call does; this method always reports true.
      InitObjectItems(EFunctionsGroups.FirmwareVersions);

      return true;
    }
  }
}
