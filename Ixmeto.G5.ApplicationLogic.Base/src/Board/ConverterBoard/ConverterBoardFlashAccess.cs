/*
 * Extends flash access for a converter board with per-CPU update-section and firmware-size reads,
 * flash selection, FPGA finalize and design-address access, and switches that allow overwriting
 * the boot loader or the active firmware. All device objects are resolved once at construction:
 * per-CPU items go into two dictionaries keyed by Cpu and the rest into single fields. Reads seed
 * a local value, pass it by reference to ReadValue and convert the result. Writes send a 16-bit
 * value and return true without reflecting the write's outcome. A failed init leaves the
 * dictionaries empty and the fields null.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;

public sealed class ConverterBoardFlashAccess : FlashAccess, IConverterBoardFlashAccess
{
    /// <summary>
    /// After a successful init the keys are exactly Cpu.Cpu1 and Cpu.Cpu2; after a reset the maps
    /// are empty.
    /// </summary>
    private readonly Dictionary<Cpu, IDeviceObjectItem> _cpuUpdateSectionObjectItems;
    private readonly Dictionary<Cpu, IDeviceObjectItem> _firmwareSizeObjectItems;
    private IDeviceObjectItem _flashSelectionObjectItem;
    private IDeviceObjectItem _finalizeFpgaUpdateObjectItem;
    private IDeviceObjectItem _factoryFpgaDesignAddressObjectItem;
    private IDeviceObjectItem _bootLoaderOverwriteObjectItem;
    private IDeviceObjectItem _firmwareOverwriteObjectItem;

    private ConverterBoardFlashAccess(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType,
        ushort deviceId, ushort boardId):
        base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
        // The maps must exist before InitObjectItems adds to them, so they are created ahead of
        // that call.
        _cpuUpdateSectionObjectItems = new Dictionary<Cpu, IDeviceObjectItem>();
        _firmwareSizeObjectItems = new Dictionary<Cpu, IDeviceObjectItem>();
        InitObjectItems();
    }

    public ConverterBoardFlashAccess(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) :
        this(valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
    { }

    #region IConverterBoardFlashAccess

    public FirmwareSection GetFirmwareUpdateSection(Cpu cpu, byte callerId = 0)
    {
        // A CPU without an entry, which is every CPU after a failed init, throws
        // ValueItemException with the object-not-exist result rather than a dictionary lookup
        // exception.
        if (!_cpuUpdateSectionObjectItems.ContainsKey(cpu))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        // If the read leaves value unchanged, 1 is what gets parsed.
        uint value = 1; // 1 = Buffer1 (default)
        ReadValue(_cpuUpdateSectionObjectItems[cpu], ref value, callerId);
        return EnumParser.ParseEnum((int)value, FirmwareSection.Buffer1);
    }

    public FlashSelection GetFlashSelection(byte callerId = 0)
    {
        ushort value = 0;
        ReadValue(_flashSelectionObjectItem, ref value, callerId);
        return EnumParser.ParseEnum(value, FlashSelection.Cpu1);
    }

    public bool SetFlashSelection(FlashSelection flashSelection, byte callerId = 0)
    {
        // The enum is sent as its numeric value cast to ushort, and the return is always true.
        WriteValue(_flashSelectionObjectItem, (ushort)flashSelection, callerId);
        return true;
    }

    public uint GetFpgaDesignAddress(byte callerId = 0)
    {
        uint value = 0;
        ReadValue(_factoryFpgaDesignAddressObjectItem, ref value, callerId);
        return value;
    }

    public bool FinalizeFpgaUpdate(byte callerId = 0)
    {
        WriteValue(_finalizeFpgaUpdateObjectItem, (ushort)1, callerId);
        return true;
    }

    public uint GetFirmwareSize(Cpu cpu, byte callerId = 0)
    {
        // Same guard as GetFirmwareUpdateSection. A 32-bit size is read, and 0 comes back if the
        // read leaves the seed untouched.
        if (!_firmwareSizeObjectItems.ContainsKey(cpu))
        {
            throw new ValueItemException("ObjectItem not supported.", Ixmeto.Common.DeviceAccess.Communication.CommResultT.EAcsObjectNotExist);
        }

        uint value = 0;
        ReadValue(_firmwareSizeObjectItems[cpu], ref value, callerId);
        return value;
    }

    public bool EnableBootLoaderOverwrite(byte callerId = 0)
    {
        return EnableBootLoaderOverwrite(true, callerId);
    }

    public bool DisableBootLoaderOverwrite(byte callerId = 0)
    {
        return EnableBootLoaderOverwrite(false, callerId);
    }

    public bool IsBootLoaderOverwriteEnabled(byte callerId = 0)
    {
        ushort value = 0;
        ReadValue(_bootLoaderOverwriteObjectItem, ref value, callerId);
        // Any nonzero value counts as enabled, so 2 reads as true just like 1.
        return value != 0;
    }

    public bool EnableActiveFirmwareOverwrite(byte callerId = 0)
    {
        return EnableActiveFirmwareOverwrite(true, callerId);
    }

    public bool DisableActiveFirmwareOverwrite(byte callerId = 0)
    {
        return EnableActiveFirmwareOverwrite(false, callerId);
    }

    public bool IsActiveFirmwareOverwriteEnabled(byte callerId = 0)
    {
        ushort value = 0;
        ReadValue(_firmwareOverwriteObjectItem, ref value, callerId);
        // Same nonzero rule as the boot-loader flag.
        return value != 0;
    }
    #endregion
    #region Common

    public override bool InitObjectItems()
    {
        return InitObjectItems(EFunctionsGroups.ExtendedInformation);
    }

    /// <summary>
    /// Clears the readonly dictionaries in place instead of replacing them.
    /// </summary>
    public override void ResetObjectItems()
    {
        base.ResetObjectItems();

        _cpuUpdateSectionObjectItems.Clear();
        _firmwareSizeObjectItems.Clear();
        _flashSelectionObjectItem = null;
        _finalizeFpgaUpdateObjectItem = null;
        _factoryFpgaDesignAddressObjectItem = null;
        _bootLoaderOverwriteObjectItem = null;
        _firmwareOverwriteObjectItem = null;
    }

    protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
    {
        // A base failure skips every local lookup.
        if (!base.InitObjectItems(functionsGroup))
        {
            return false;
        }

        var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

        Exception accessException = null;

        try
        {
            // Dictionary.Add throws ArgumentException for a key already present, and the first
            // catch turns that into a reset and false, so a repeated init needs ResetObjectItems
            // first. A failure part way through also resets, for example at the CPU2 update
            // section after Cpu1 was already added, so no half-filled map survives.
            IDeviceObjectItem updateSectionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CPU1UpdateSection);
            _cpuUpdateSectionObjectItems.Add(Cpu.Cpu1, updateSectionObjectItem);

            updateSectionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CPU2UpdateSection);
            _cpuUpdateSectionObjectItems.Add(Cpu.Cpu2, updateSectionObjectItem);

            IDeviceObjectItem firmwareSizeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CPU1FirmwareSize);
            _firmwareSizeObjectItems.Add(Cpu.Cpu1, firmwareSizeObjectItem);

            firmwareSizeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.CPU2FirmwareSize);
            _firmwareSizeObjectItems.Add(Cpu.Cpu2, firmwareSizeObjectItem);

            _bootLoaderOverwriteObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BootLoaderOverwrite);
            _firmwareOverwriteObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirmwareOverwrite);

            // These three come from the fixed FlashSelection and FlashAccess groups, not from
            // functionsGroup, so they resolve the same way whatever group is passed.
            _flashSelectionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, EFunctionsGroups.FlashSelection, EFunctionObject.FlashSelection);
            _factoryFpgaDesignAddressObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, EFunctionsGroups.FlashAccess, EFunctionObject.FactoryFpgaDesignAddress);
            _finalizeFpgaUpdateObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, EFunctionsGroups.FlashAccess, EFunctionObject.FinalizeFpgaUpdate);
        }
        catch (ArgumentException ex)
        {
            accessException = ex;
        }
        catch (ValueItemException ex)
        {
            accessException = ex;
        }

        if (accessException != null)
        {
            ResetObjectItems();
            return false;
        }
        return true;
    }
    #endregion
    #region private functions

    /// <summary>
    /// Writes 1 to enable and 0 to disable. The public Enable and Disable pair both route here, and
    /// the return is always true.
    /// </summary>
    private bool EnableBootLoaderOverwrite(bool enable, byte callerId = 0)
    {
        ushort value = (ushort)(enable ? 1 : 0);
        WriteValue(_bootLoaderOverwriteObjectItem, value, callerId);
        return true;
    }

    /// <summary>
    /// Same encoding as the boot-loader switch, applied to the firmware-overwrite item.
    /// </summary>
    private bool EnableActiveFirmwareOverwrite(bool enable, byte callerId = 0)
    {
        ushort value = (ushort)(enable ? 1 : 0);
        WriteValue(_firmwareOverwriteObjectItem, value, callerId);
        return true;
    }
    #endregion
}
