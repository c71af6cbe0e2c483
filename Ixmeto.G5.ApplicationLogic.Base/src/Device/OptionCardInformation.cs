/*
 * Reads the presence flag, card type and hardware revision of an option card in one slot of a G5
 * device, and hands out one such reader per slot. OptionCardInformation stores its slot, then
 * picks a slot-specific functions group and resolves eleven device object items for the device
 * type from DeviceObjectItemRepository. If any lookup throws ArgumentException or
 * ValueItemException, it clears them all. Each getter seeds a local default, lets ReadValue fill
 * it through the matching item, and then interprets the raw value. OptionCardInformationProvider
 * builds readers for Slot1, Slot2 and Slot3 once, in its constructor, and returns them by slot
 * afterwards.
 */
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Represents the information of an option control unit.
    /// </summary>
    public sealed class OptionCardInformation : DataExchange, IOptionCardInformation
    {
        /// <summary>
        /// Receives the already resolved device type, device id and board id; the public
        /// constructor derives them from an IDevice.
        /// </summary>
        private OptionCardInformation(
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            G5DeviceType deviceType,
            ushort deviceId,
            ushort boardId,
            OptionCardSlot slot)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // Slot has to be assigned first, because InitObjectItems switches on Slot to choose
            // the functions group. Called earlier, it would switch on the property's default
            // value.
            Slot = slot;
            // When this returns false, every object item field stays null, but construction still
            // completes.
            InitObjectItems();
        }

        /// <summary>
        /// Creates and initializes a configuration for the given device.
        /// </summary>
        public OptionCardInformation(
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device,
            OptionCardSlot slot)
            : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId,
                  device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId, slot)
        {
        }

        /// <summary>
        /// Checks if an option card is installed at the interface.
        /// </summary>
        /// <returns>true if a card is present, otherwise false.</returns>
        public bool IsCardAvailable(byte callerId)
        {
            // Seeded with 0 so that, should ReadValue leave it untouched, the card reads as
            // absent.
            ushort rawState = 0;
            ReadValue(_optionCardDetectedObjectItem, ref rawState, callerId);
            // Any nonzero raw value counts as present; for example, both 1 and 2 yield true.
            return rawState != 0;
        }

        /// <summary>
        /// Gets the <see cref="OptionCardType"/> of installed option card.
        /// </summary>
        /// <returns>The <see cref="OptionCardType"/> of installed option card. If no option card is installed the <see cref="OptionCardType"/> will be <see cref="OptionCardType.Undefined"/>.</returns>
        public OptionCardType GetCardType(byte callerId)
        {
            // The seed 0xFF, not 0, is the value EnumParser receives if ReadValue leaves the
            // variable untouched.
            ushort rawCardtype = 0xFF;
            ReadValue(_optionCardTypeObjectItem, ref rawCardtype, callerId);
            // Raw values outside OptionCardType map to Undefined.
            return EnumParser.ParseEnum(rawCardtype, OptionCardType.Undefined);
        }

        /// <summary>
        /// Gets the hardware version of the installed option card.
        /// </summary>
        /// <returns>The hardware version of installed option card. If no option card is installed the return value will be 0.</returns>
        public ushort GetHardwareRevision(byte callerId)
        {
            // Seeded with 0, which matches the documented return value when no card is installed.
            ushort hardwareRevision = 0;
            ReadValue(_hardwareRevisionObjectItem, ref hardwareRevision, callerId);
            return hardwareRevision;
        }

        /// <summary>
        /// The slot of the option card.
        /// </summary>
        public OptionCardSlot Slot { get; }

        #region DI via OptionIo Variables

        /// <summary>
        /// These eleven fields are filled together by InitObjectItems(EFunctionsGroups) and cleared
        /// together by ResetObjectItems. Only the detected, card type and hardware revision items
        /// are read by the getters of this class.
        /// </summary>
        private IDeviceObjectItem? _optionCardDetectedObjectItem;
        private IDeviceObjectItem? _infoBlockLengthObjectItem;
        private IDeviceObjectItem? _infoBlockTypeObjectItem;
        private IDeviceObjectItem? _optionCardTypeObjectItem;
        private IDeviceObjectItem? _hardwareRevisionObjectItem;
        private IDeviceObjectItem? _interfaceResourcesObjectItem;
        private IDeviceObjectItem? _dioResourcesObjectItem;
        private IDeviceObjectItem? _checkSumObjectItem;
        private IDeviceObjectItem? _dioLinesObjectItem;
        private IDeviceObjectItem? _ioExpanderLinesObjectItem;
        private IDeviceObjectItem? _eepromRawDataObjectItem;

        /// <summary>
        /// Initializes the object items.
        /// </summary>
        /// <returns>true if the initialization succeeded, otherwise false.</returns>
        public override bool InitObjectItems()
        {
            // Maps each known slot to its own functions group, so the same EFunctionObject keys
            // resolve to the items of that slot.
            switch (Slot)
            {
                case OptionCardSlot.Slot1:
                    return InitObjectItems(EFunctionsGroups.OptionSlot1);
                case OptionCardSlot.Slot2:
                    return InitObjectItems(EFunctionsGroups.OptionSlot2);
                case OptionCardSlot.Slot3:
                    return InitObjectItems(EFunctionsGroups.OptionSlot3);
                // A slot value outside Slot1 to Slot3 returns false without requesting or clearing
                // any object items.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Resets all cached device object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // Clears every cached item, so a failed initialization cannot leave a mix of resolved
            // and unresolved items behind.
            _optionCardDetectedObjectItem = null;
            _infoBlockLengthObjectItem = null;
            _infoBlockTypeObjectItem = null;
            _optionCardTypeObjectItem = null;
            _hardwareRevisionObjectItem = null;
            _interfaceResourcesObjectItem = null;
            _dioResourcesObjectItem = null;
            _checkSumObjectItem = null;
            _dioLinesObjectItem = null;
            _ioExpanderLinesObjectItem = null;
            _eepromRawDataObjectItem = null;
        }

        /// <summary>
        /// Resolves every item for the given functions group in a fixed order; the first lookup
        /// that throws stops the remaining assignments.
        /// </summary>
        private bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            Exception? exception = null;

            try
            {
                // The item for the current DeviceType and functionsGroup is requested from the
                // shared repository singleton.
                _optionCardDetectedObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.Detected);
                _infoBlockLengthObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_InfoBlockLength);
                _infoBlockTypeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_InfoBlockType);
                _optionCardTypeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.CardType);
                _hardwareRevisionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.HardwareRevision);
                _interfaceResourcesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_InterfaceResources_NotUsed);
                _dioResourcesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_DioResources);
                _checkSumObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_CheckSum);
                _dioLinesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_DioLines);
                _ioExpanderLinesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_IoExpanderLines_NotUsed);
                _eepromRawDataObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.DSP_EepromData);
            }
            catch (ArgumentException ae)
            {
                // Only ArgumentException and ValueItemException are caught here; any other
                // exception type propagates out of InitObjectItems and, from there, out of the
                // constructor.
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }

            if (exception != null)
            {
                // Items assigned before the failing lookup are discarded here, so that the fields
                // end up either all resolved or all null.
                ResetObjectItems();
                return false;
            }
            return true;
        }
        #endregion
    }

    /// <summary>
    /// The class responsible for getting a OptionCardInformation for the different <see cref="OptionCardSlot"/>s.
    /// </summary>
    public class OptionCardInformationProvider : IOptionCardInformationProvider
    {
        /// <summary>
        /// Filled once in the constructor with exactly one entry per slot, Slot1 to Slot3, and only
        /// read afterwards.
        /// </summary>
        private readonly Dictionary<OptionCardSlot, IOptionCardInformation> _optionCardDictionary;

        /// <summary>
        /// Creates and initializes an <see cref="OptionCardInformationProvider"/>.
        /// </summary>
        public OptionCardInformationProvider(
            IValueItemHelper valueItemHelper,
            ITopConIo topConIo,
            IDevice device)
        {
            // Each reader resolves its own object items while it is being constructed, so building
            // this provider triggers three rounds of repository lookups.
            _optionCardDictionary = new Dictionary<OptionCardSlot, IOptionCardInformation>();
            OptionCardInformation optionCardInformation = new OptionCardInformation(
                valueItemHelper,
                topConIo,
                device,
                OptionCardSlot.Slot1);

            _optionCardDictionary.Add(OptionCardSlot.Slot1, optionCardInformation);

            optionCardInformation = new OptionCardInformation(
                valueItemHelper,
                topConIo,
                device,
                OptionCardSlot.Slot2);

            _optionCardDictionary.Add(OptionCardSlot.Slot2, optionCardInformation);

            optionCardInformation = new OptionCardInformation(
                valueItemHelper,
                topConIo,
                device,
                OptionCardSlot.Slot3);

            _optionCardDictionary.Add(OptionCardSlot.Slot3, optionCardInformation);
        }

        /// <summary>
        /// Gets the <see cref="IOptionCardInformation"/> for the given <see cref="OptionCardSlot"/>.
        /// </summary>
        public IOptionCardInformation GetOptionCardInformation(OptionCardSlot slot, byte callerId)
        {
            // A slot without an entry returns null through the null-forgiving operator, despite
            // the non-nullable return type, so callers passing other slot values must check for
            // null.
            if (!_optionCardDictionary.ContainsKey(slot))
            {
                return null!;
            }

            return _optionCardDictionary[slot];
        }
    }
}
