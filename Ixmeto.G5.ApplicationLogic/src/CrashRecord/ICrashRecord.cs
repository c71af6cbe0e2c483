using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.DeviceControl;

namespace Ixmeto.G5.ApplicationLogic.CrashRecord
{
    /// <summary>
    /// Creates a crash record item for a board and device; the device type is nullable in the
    /// signature, though the item documents null as not allowed.
    /// </summary>
    public delegate ICrashRecordItem CrashRecordItemFactory(
        ushort boardId, ushort deviceId, G5DeviceType? deviceType);

    /// <summary>
    /// Describes the information for a crash record item.
    /// </summary>
    public interface ICrashRecordItem
    {
        /// <summary>
        /// Board id for the crash record.
        /// </summary>
        ushort BoardId { get; }

        /// <summary>
        /// Board name for the crash record.
        /// </summary>
        string BoardName { get; set; }

        /// <summary>
        /// Device id for the crash record.
        /// </summary>
        ushort DeviceId { get; }

        /// <summary>
        /// Device name for the crash record.
        /// </summary>
        string DeviceName { get; set; }

        /// <summary>
        /// Device Type: Currently null is not allowed.
        /// </summary>
        G5DeviceType? DeviceType { get; }

        /// <summary>
        /// Describes if the record helps diagnostic.
        /// Should not be changed after crash record was created.
        /// </summary>
        CrashRecorderEventType EntryType { get; set; }

        /// <summary>
        /// Error code description.
        /// </summary>
        string ErrorCode { get; set; }

        /// <summary>
        /// Error group description.
        /// </summary>
        string ErrorGroup { get; set; }

        /// <summary>
        /// Error name description.
        /// </summary>
        string ErrorName { get; set; }

        /// <summary>
        /// Firmware version.
        /// </summary>
        Version FirmwareVersion { get; set; }

        /// <summary>
        /// The counter of the crash record item.
        /// Equals to the array-index of the crash record item.
        /// Not sorted ascending.
        /// Should not be changed after crash record was created.
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Time Stamp of the crash record item when happened.
        /// </summary>
        ulong TimeStamp { get; set; }

        /// <summary>
        /// Timestamp as string.
        /// </summary>
        string TimeStampString { get; }
    }

    /// <summary>
    /// Describes the device for a crash record item.
    /// </summary>
    public interface IDeviceDto
    {
        /// <summary>
        /// Device id
        /// </summary>
        ushort DeviceId { get; }

        /// <summary>
        /// Device name
        /// </summary>
        string DeviceName { get; }
    }

    /// <summary>
    /// Describes the board for a crash record item.
    /// </summary>
    public interface IBoardDto
    {
        /// <summary>
        /// Board id.
        /// </summary>
        ushort BoardId { get; }

        /// <summary>
        /// Board name.
        /// </summary>
        string BoardName { get; }

        /// <summary>
        /// Get the device this board is part of.
        /// </summary>
        IDeviceDto ParentDevice { get; }

        /// <summary>
        /// Type of the parent device the board is part of.
        /// </summary>
        G5DeviceType? DeviceType { get; }
    }

    /// <summary>
    /// Provides all crash record items in a sequence.
    /// </summary>
    public interface ICrashRecordItemSource
    {
        /// <summary>
        /// Get all crash record items synchronously.
        /// </summary>
        /// <param name="itemFactory">Factory for created crash record items.</param>
        /// <param name="cancellationToken">Cancellation possibility.</param>
        /// <returns>Sequence of all crash record items of all boards in board information object directory.</returns>
        IEnumerable<ICrashRecordItem> GetAllItems(CrashRecordItemFactory itemFactory, CancellationToken cancellationToken);

        /// <summary>
        /// Get all crash record items for a board synchronously.
        /// </summary>
        /// <param name="boardDto">The device with its parent board to get the crash record from.</param>
        /// <param name="itemFactory">Factory for created crash record items.</param>
        /// <param name="cancellationToken">Cancellation possibility.</param>
        /// <returns>Sequence of all crash record items of all boards in board information object directory.</returns>
        IEnumerable<ICrashRecordItem> GetItems(IBoardDto boardDto, CrashRecordItemFactory itemFactory, CancellationToken cancellationToken);
    }

    /// <summary>
    /// Serializes a crash record item to a file.
    /// </summary>
    public interface ICrashRecordSerialization
    {
        /// <summary>
        /// Returns the file name without the path and file extension.
        /// Format: Device_ID-Board_ID-Time_Stamp
        /// </summary>
        /// <param name="crashRecordItem">Crash record item.</param>
        /// <returns>File name depending on device, board and time.</returns>
        string GetFileName(ICrashRecordItem crashRecordItem);

        /// <summary>
        /// Serializes a crash record item to a file.
        /// </summary>
        /// <param name="crashRecorderItem">The crash record item to serialize.</param>
        /// <param name="directoryPath">The directory path to output the file.</param>
        void Serialize(ICrashRecordItem crashRecorderItem, string directoryPath);
    }
}
