using Ixmeto.G5.Common;
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Values are zero-based, so Slot1 is index 0.
    /// </summary>
    public enum OptionCardSlot
    {
        Slot1 = 0,
        Slot2 = 1,
        Slot3 = 2
    }

    /// <summary>
    /// Hardware ressources of digital IO lines
    /// bitpattern is made by bitwise or
    /// </summary>
    [Flags]
    public enum OptionCardDioResources
    {
        /// <summary>
        /// Each line owns one bit, so several lines combine with a bitwise OR; for example Dio1 |
        /// Dio3 is 0x05.
        /// </summary>
        Dio1 = 0x01,
        Dio2 = 0x02,
        Dio3 = 0x04,
        Dio4 = 0x08,
        Dio5 = 0x10,
        Dio6 = 0x20,
        Dio7 = 0x40,
        Dio8 = 0x80,
        Dio9 = 0x100,
        Dio10 = 0x200,
        Dio11 = 0x400,
        Dio12 = 0x800,
        Dio13 = 0x1000,
        Dio14 = 0x2000,
        Dio15 = 0x4000,
        Dio16 = 0x8000
    }

    /// <summary>
    /// Interface bits combine with a bitwise OR; bits 0x10 to 0x40 have no name.
    /// </summary>
    [Flags]
    public enum OptionCardInterfaceResources
    {
        Spi = 0x01,
        Uart = 0x02,
        Can = 0x04,
        Pcie = 0x08,
        IoExpander = 0x80
    }

    /// <summary>
    /// Describes one option card at a fixed slot, given by Slot.
    /// </summary>
    public interface IOptionCardInformation
    {
        /*
         * Get the index of the option card type. The device object directory has to be updated when the option card
         * type changes
         */
        OptionCardSlot Slot { get; }

        /*
         * Returns true when the option card is available (online) and communication is possible
         */
        bool IsCardAvailable(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the Option card type according to the embedded system values
         */
        OptionCardType GetCardType(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);

        /*
         * Get the option card harrdware revision (e.g. 100 means HW 1.00)
         */
        ushort GetHardwareRevision(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
