/*
 * Reads and writes per-channel scope settings (an enable flag, an address and a data type) for one
 * board, and hands out ValueItems for monitoring them. ObjectItems maps a channel number to a
 * group of device object items keyed by EFunctionObject. Subclasses implement InitObjectItems and
 * fill this protected map; InitObjectItemGroup builds one all-or-nothing group per call from the
 * DeviceObjectItemRepository. Each public accessor checks that the channel and the function are
 * present, then passes the item to the inherited ReadValue, WriteValue or GetValueItem.
 * ResetObjectItems empties the map, and from then on every accessor throws until the map is filled
 * again.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    /// <summary>
    /// ScopeChannelSettings class.
    /// </summary>
    public abstract class ScopeChannelSettings : DataMonitoring, IScopeChannelSettings, IScopeChannelSettingsMonitoring
    {
        #region Members

        /// <summary>
        /// Dictionary containing device object items for board channels.
        /// </summary>
        protected readonly Dictionary<ushort, Dictionary<EFunctionObject, IDeviceObjectItem>> ObjectItems;

        #endregion

        /// <inheritdoc />
        protected ScopeChannelSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
        : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The map starts empty, so every channel accessor throws ValueItemException until a
            // subclass adds channel groups.
            ObjectItems = new ();
        }

        /// <inheritdoc />
        protected ScopeChannelSettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) 
        : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId??TopCon5Io.LocalBoardId)
        { }

        #region IScopeChannelSettings implementation

        /// <inheritdoc/>
        public bool IsChannelEnabled(ushort channel, byte callerId = 0)
        {
            // Every channel accessor checks both the channel key and the function key first, so an
            // unknown channel or a group left empty by a failed init raises ValueItemException
            // with EAcsObjectNotExist instead of KeyNotFoundException.
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelEnable))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            // The initial value only satisfies definite assignment; ReadValue supplies the result
            // through the ref parameter.
            ushort enabled = 0;
            ReadValue(ObjectItems[channel][EFunctionObject.ScopeChannelEnable], ref enabled, callerId);
            // Any nonzero raw value counts as enabled, so 1 and 2 both give true; the private
            // EnableChannel writes 1 to enable and 0 to disable.
            return enabled > 0;
        }

        /// <inheritdoc/>
        public bool EnableChannel(ushort channel, byte callerId = 0)
        {
            // Both public toggles go through the private overload, which does the key check and
            // the write.
            return EnableChannel(channel, true, callerId);
        }

        /// <inheritdoc/>
        public bool DisableChannel(ushort channel, byte callerId = 0)
        {
            // Writes 0 through the same overload; the result is true whenever that call returns
            // without throwing.
            return EnableChannel(channel, false, callerId);
        }

        /// <inheritdoc/>
        public uint GetAddress(ushort channel, byte callerId = 0)
        {
            // Same channel and function check as the enable accessors, here for
            // ScopeChannelAddress.
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelAddress))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            uint address = 0;
            // The address is read into a 32-bit unsigned value, the same width that SetAddress
            // writes.
            ReadValue(ObjectItems[channel][EFunctionObject.ScopeChannelAddress], ref address, callerId);
            return address;
        }

        /// <inheritdoc/>
        public bool SetAddress(ushort channel, uint address, byte callerId = 0)
        {
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelAddress))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            // There is no false path: the method returns true once WriteValue returns.
            WriteValue(ObjectItems[channel][EFunctionObject.ScopeChannelAddress], address, callerId);
            return true;
        }

        /// <inheritdoc/>
        public ScopeDataType GetChannelDataType(ushort channel, byte callerId = 0)
        {
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelDataType))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            ushort dataType = 1;
            ReadValue(ObjectItems[channel][EFunctionObject.ScopeChannelDataType], ref dataType, callerId);
            // The raw ushort is converted to ScopeDataType by EnumParser.ParseEnum, with
            // ScopeDataType.UInt16 passed as its second argument.
            return EnumParser.ParseEnum(dataType, ScopeDataType.UInt16);
        }

        /// <inheritdoc/>
        public bool SetChannelDataType(ushort channel, ScopeDataType dataType, byte callerId = 0)
        {
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelDataType))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            // The enum is written as its numeric value cast to ushort, the same width
            // GetChannelDataType reads back, so a value that has been written can be read back as
            // the same member.
            WriteValue(ObjectItems[channel][EFunctionObject.ScopeChannelDataType], (ushort)dataType, callerId);
            return true;
        }

        /// <inheritdoc/>
        public ValueItem GetEnabledValueItem(ushort channel, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelEnable))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            // Returns a ValueItem bound to the enable object item, built by GetValueItem with the
            // requested update frequency and caller id, for continuous monitoring instead of a
            // single read.
            return GetValueItem(ObjectItems[channel][EFunctionObject.ScopeChannelEnable], updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetAddressValueItem(ushort channel, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelAddress))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            return GetValueItem(ObjectItems[channel][EFunctionObject.ScopeChannelAddress], updateFrequency, callerId);
        }

        /// <inheritdoc/>
        public ValueItem GetDataTypeValueItem(ushort channel, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelDataType))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            return GetValueItem(ObjectItems[channel][EFunctionObject.ScopeChannelDataType], updateFrequency, callerId);
        }

        #endregion

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            // Each inner group is cleared before the outer map, so any other reference to a group
            // dictionary also sees it empty.
            foreach (var objectItem in ObjectItems)
            {
                objectItem.Value.Clear();
            }

            ObjectItems.Clear();
        }

        #region Helper functions
        /// <summary>
        /// Initializes the device object items.
        /// </summary>
        protected Dictionary<EFunctionObject, IDeviceObjectItem> InitObjectItemGroup(EFunctionsGroups functionsGroup)
        {
            // The repository is reached through its static Instance property rather than through a
            // constructor argument.
            DeviceObjectItemRepository doiRepository = DeviceObjectItemRepository.Instance;
            Dictionary<EFunctionObject, IDeviceObjectItem> objectItemGroup = new ();
            Exception exception = null;
            try
            {
                //Init ObjectItems
                var function = EFunctionObject.ScopeChannelEnable;
                // The lookups run in a fixed order (Enable, Address, DataType); a throw at any
                // step skips the lookups after it.
                var objectItem = doiRepository.GetDeviceObjectItem(DeviceType,functionsGroup, function);
                objectItemGroup.Add(function, objectItem);
                
                function = EFunctionObject.ScopeChannelAddress;
                objectItem = doiRepository.GetDeviceObjectItem(DeviceType,functionsGroup, function);
                objectItemGroup.Add(function, objectItem);
                
                function = EFunctionObject.ScopeChannelDataType;
                objectItem = doiRepository.GetDeviceObjectItem(DeviceType,functionsGroup, function);
                objectItemGroup.Add(function, objectItem);
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException and ValueItemException are caught here, and they are not
                // rethrown; any other exception type propagates to the caller.
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                // Items added before the failure are dropped, so the returned group holds either
                // all three items or none.
                objectItemGroup.Clear();
            }

            return objectItemGroup;
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Shared by EnableChannel and DisableChannel: it checks that the channel and its
        /// ScopeChannelEnable item exist, then writes the flag.
        /// </summary>
        private bool EnableChannel(ushort channel, bool enable, byte callerId = 0)
        {
            if ((!ObjectItems.ContainsKey(channel)) || (!ObjectItems[channel].ContainsKey((EFunctionObject.ScopeChannelEnable))))
            {
                throw new ValueItemException( "ObjectItem not supported.", CommResultT.EAcsObjectNotExist );
            }
            // true maps to 1 and false to 0, stored as a ushort to match the width
            // IsChannelEnabled reads.
            ushort enabled = (ushort)(enable?1:0);
            WriteValue(ObjectItems[channel][EFunctionObject.ScopeChannelEnable], enabled, callerId);
            return true;
        }
        #endregion

        /// <inheritdoc/>
        public abstract override bool InitObjectItems();
    }
}
