#region Usings
using System;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
#endregion

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
  /// <summary>
  /// Version, serial number and object directory version of a board. Subclasses choose the
  /// functions group through InitObjectItems(EFunctionsGroups).
  /// </summary>
  public abstract class FirmwareVersions : DataExchange, IFirmwareVersions
  {


    private IDeviceObjectItem _firmwareVersionObjectItem;
    private IDeviceObjectItem _bootLoaderVersionObjectItem;
    private IDeviceObjectItem _fpgaFirmwareVersionObjectItem;
    private IDeviceObjectItem _serialNumberObjectItem;
    private IDeviceObjectItem _objectDirectoryVersionObjectItem;

    /// <inheritdoc />
    public abstract override bool InitObjectItems();

    /// <summary>
    /// Constructor of <see cref="FirmwareVersions"/>.
    /// </summary>
    /// <param name="valueItemHelper">Helper to handle value items.</param>
    /// <param name="topConIo">Communication service to bus system.</param>
    /// <param name="deviceType">The type of the module.</param>
    /// <param name="deviceId">The N2 device ID of the module.</param>
    /// <param name="boardId">The N2 board ID of the module.</param>
    protected FirmwareVersions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
                               : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
    }

    /// <summary>
    /// Constructor of <see cref="FirmwareVersions"/>.
    /// </summary>
    /// <param name="valueItemHelper">Helper to handle value items.</param>
    /// <param name="topConIo">Communication service to bus system.</param>
    /// <param name="board">Board.</param>
    public FirmwareVersions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
                            : this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    {
    }

    /// <summary>
    /// Gets the firmware version of the board
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The firmware version.</returns>
    public Version GetFirmwareVersion(byte callerId = 0)
    {
      return ReadVersion(this._firmwareVersionObjectItem, callerId);
    }

    /// <summary>
    /// Gets the boot loader version of the board
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The boot loader version.</returns>
    public Version GetBootLoaderVersion(byte callerId = 0)
    {
      return ReadVersion(this._bootLoaderVersionObjectItem, callerId);
    }

    /// <summary>
    /// Gets the firmware version of the FPGA.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The FPGA firmware version.</returns>
    public Version GetFpgaFirmwareVersion(byte callerId = 0)
    {
      return ReadVersion(this._fpgaFirmwareVersionObjectItem, callerId);
    }

    /// <summary>
    /// Gets the object directory version.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The object directory version.</returns>
    public Version GetObjectDirectoryVersion(byte callerId = 0)
    {
      return ReadVersion(this._objectDirectoryVersionObjectItem, callerId);
    }

    /// <summary>
    /// Gets the serial number.
    /// </summary>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>The serial number.</returns>
    public string GetSerialNumber(byte callerId = 0)
    {
      // Stays empty if the read leaves it untouched.
      var serialNumber = string.Empty;

      ReadValue(this._serialNumberObjectItem, ref serialNumber, callerId);

      return serialNumber;
    }

    /// <summary>
    /// Sets the serial number.
    /// </summary>
    /// <param name="serialNumber">The serial number.</param>
    /// <param name="callerId">Id of the caller to get access on the object items.</param>
    /// <returns>True for success.</returns>
    public bool SetSerialNumber(string serialNumber, byte callerId = 0)
    {
      // The string is written unchecked, including null or empty values.
      WriteValue(this._serialNumberObjectItem, serialNumber, callerId);

      return true;
    }

    #region InitReset object items

    /// <inheritdoc />
    public override void ResetObjectItems()
    {
      this._firmwareVersionObjectItem = null;
      this._bootLoaderVersionObjectItem = null;
      this._fpgaFirmwareVersionObjectItem = null;
      this._serialNumberObjectItem = null;
      this._objectDirectoryVersionObjectItem = null;
    }

    /// <summary>
    /// Initializes the object items of the firmware functions group.
    /// </summary>
    /// <param name="functionsGroup">The functions group.</param>
    /// <returns>True for sucessfull creation of all object items.</returns>
    protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
    {
      var objectItemRepo = DeviceObjectItemRepository.Instance;

      // Both lookup failure kinds are handled alike: the items are cleared and false is returned,
      // so a partial set of items is never kept.
      Exception exception = null;

      try 
      {
        this._firmwareVersionObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwareFirmwareVersion);
        this._bootLoaderVersionObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwareBootloaderVersion);
        this._fpgaFirmwareVersionObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwareFpgaVersion);
        this._serialNumberObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwareBoardSerialNumber);
        this._objectDirectoryVersionObjectItem = objectItemRepo.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwareObjectDirectoryVersion);
      }
      catch(ArgumentException e)
      {
        exception = e;
      }
      catch(Ixmeto.Common.DeviceControl.ValueItems.ValueItemException e)
      {
        exception = e;
      }

      if (exception != null)
      {
        // Nulls any items assigned before the failing lookup, so the object is left fully
        // uninitialised rather than half-initialised.
        ResetObjectItems();

        return false;
      }
      
      return true;
    }
    #endregion
  }
}
