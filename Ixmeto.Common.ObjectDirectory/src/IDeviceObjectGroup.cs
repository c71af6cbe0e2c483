using System.Collections.Generic;

namespace Ixmeto.Common.ObjectDirectory
{
    /// <summary>
    /// A group of device objects within a board, addressed by ObjectGroupIndex.
    /// </summary>
    public interface IDeviceObjectGroup : IDescription
    {
        /// <summary>
        /// Gets or sets the index of the <see cref="IDeviceObjectGroup"/>.
        /// The index object group value (0-65535) is used by the Object Directory.
        /// </summary>
        /// <value>
        /// The index.
        /// </value>
        ushort ObjectGroupIndex { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        string Category { get; set; }

        /// <summary>
        /// Gets or sets the export level.
        /// </summary>
        /// <value>
        /// The export level.
        /// </value>
        ExportLevel ExportLevel { get; set; }

        /// <summary>
        /// Gets a List of Unique <see cref="IDeviceObject"/> objects.
        /// Its index range is between 0 and 255 and is unique within the Device.
        /// </summary>
        IList<IDeviceObject> DeviceObjectList { get; }

        /// <summary>
        /// Object indexes are bytes, matching the 0 to 255 range of the list.
        /// </summary>
        IDeviceObject GetDeviceObject(byte deviceObjectIndex);

        bool AddDeviceObject(IDeviceObject deviceObject);


        bool InsertDeviceObject(int index, IDeviceObject deviceObject);


        bool RemoveDeviceObject(byte deviceObjectIndex);


        void RemoveAllDeviceObjects();

        /// <summary>
        /// callerName is passed in so reported problems can name the calling board.
        /// </summary>
        void Validate(string callerName, ref int errorCounter, ref System.Text.StringBuilder sbError);

        string Identifier { get; }
    }
}
