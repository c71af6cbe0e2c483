using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ixmeto.Common;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Reads and writes the function generator's sequence objects on the device and lists the
    /// stored sequences from their headers. The public get and set calls block until the device
    /// answers.
    /// </summary>
    public sealed class FunctionGeneratorManagement : DataMonitoring, IFunctionGeneratorManagement, IFunctionGeneratorManagementMonitoring
    {
        #region members

        #region constants

        /// <summary>
        /// A timestamp is read as one 64-bit value.
        /// </summary>
        private const int TimeStampDataSize = 8;

        #endregion // constants

        #region private member variables

        private IDeviceObjectItem _sequenceNumberObjectItem;
        private IDeviceObjectItem _sequenceNameObjectItem;
        private IDeviceObjectItem _sequenceTimeStampObjectItem;
        private IDeviceObjectItem _storeSequenceObjectItem;
        private IDeviceObjectItem _autoLoadSequenceNumberObjectItem;
        private IDeviceObjectItem _deleteSequenceObjectItem;
        private IDeviceObjectItem _loadSequenceObjectItem;
        private IDeviceObjectItem _firstSequenceHeaderObjectItem;
        private IDeviceObjectItem _nextSequenceHeaderObjectItem;
        private IDeviceObjectItem _numberOfSequencesObjectItem;
        private IDeviceObjectItem _sequenceHeaderSizeObjectItem;
        private IDeviceObjectItem _sequenceVersionObjectItem;

        /// <summary>
        /// Headers of this version and newer carry a waveform in FunctionType.
        /// </summary>
        private readonly Version _sequenceHeaderVersionWithWaveformSupport = new Version(1, 2, 0, 0);

        #endregion // private member variables

        #endregion // members

        #region methods

        #region construtors

        /// <summary>
        /// Builds the base for the local device and board, taking the device type from topConIo.
        /// </summary>
        private FunctionGeneratorManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            // The object items are resolved during construction so the get and set methods can use
            // them right away; a failed lookup leaves them null and the constructor does not
            // report it.
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionGeneratorManagement"/> class.
        /// </summary>
        /// <param name="topConIo"> The <see cref="ITopConIo"/> object.</param>
        /// <param name="system"> The <see cref="ISystem"/> object.</param>
        public FunctionGeneratorManagement(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : this(valueItemFactory, valueItemHelper, topConIo, topConIo.DeviceType, TopCon5Io.LocalDeviceId, TopCon5Io.LocalBoardId)
        {
        }

        #endregion // construtors

        #region IFunctionGeneratorManagement implementation

        /// <summary>
        /// Retrieves the number of the flash sequence to be loaded.
        /// This method blocks the application logic layer until the value is received.
        /// </summary>
        /// <returns>
        /// The returned sequence number
        /// </returns>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        public uint GetSequenceNumber(byte callerId)
        {
            uint number = 0;
            ReadValue(_sequenceNumberObjectItem, ref number, callerId);
            return number;
        }

        /// <summary>
        /// Writes the sequence number, sets the current sequence to load.
        /// This method blocks the application logic layer until the value is sent.
        /// </summary>
        /// <returns>
        /// The write successful flag.
        /// </returns>
        /// <param name="number">The new sequence number.</param>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        public bool SetSequenceNumber(uint number, byte callerId)
        {
            WriteValue(_sequenceNumberObjectItem, number, callerId);
            // Always returns true; the write itself is not checked here.
            return true;
        }

        /// <summary>
        /// Retrieves the name of the flash sequence to be loaded.
        /// The name has to be set first.
        /// This method blocks the application logic layer until the value is received.
        /// </summary>
        /// <returns>
        /// The name of the sequence to be loaded
        /// </returns>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        public string GetSequenceName(byte callerId)
        {
            string name = string.Empty;
            ReadValue(_sequenceNameObjectItem, ref name, callerId);
            return name;
        }

        /// <summary>
        /// Writes the name of the flash sequence to be loaded.
        /// This method blocks the application logic layer until the value is sent.
        /// </summary>
        /// <param name="name">The name of the new sequence.</param>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>
        /// The write successful flag.
        /// </returns>
        public bool SetSequenceName(string name, byte callerId)
        {
            // One byte of the name object's maximum length is held back, so the name may have at
            // most MaximumDataLength - 1 characters; with a maximum of 32 the longest name is 31
            // characters.
            int maxLength = (int)_sequenceNameObjectItem.MaximumDataLength - 1;
            // A null name throws NullReferenceException here, not ArgumentException.
            if (name.Length > maxLength)
            {
                throw new ArgumentException($"The function generator sequence name '{name}' exceeds the maximum length of {maxLength} characters.", nameof(name));
            }
    
            WriteValue(_sequenceNameObjectItem, name, callerId);
            return true;
        }

        /// <summary>
        /// Reads the timestamp of the current sequence to load.
        /// The timestamp can retreived under system clock time (=TopCon clock time) or UTC time.
        /// This method blocks the application logic layer until the value is received.
        /// </summary>
        /// <returns>
        /// The sequence timestamp
        /// </returns>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        public ulong GetSequenceTimeStamp(byte callerId)
        {
            ulong timestamp = 0;
            byte[] data = ReadData(_sequenceTimeStampObjectItem, TimeStampDataSize, callerId);
            try
            {
                // The timestamp is only decoded from exactly 8 bytes; a null or shorter reply
                // leaves it at 0.
                if ((data != null) && (data.Length == 8))
                {
                    // Decoded in the machine byte order, so the result matches the device value
                    // only where that order agrees.
                    timestamp = BitConverter.ToUInt64(data, 0);
                }
            }
            catch (ArgumentOutOfRangeException e)
            {
                Logger.LogError(e);
            }
            catch (ArgumentException e)
            {
                Logger.LogError(e);
            }
            return timestamp;
        }

        /// <summary>
        /// Stores all flash sequences from RAM to FLASH.
        /// All changes will be removed in case of a reset board!
        /// This method blocks the application logic layer until the value is sent.
        /// </summary>
        /// <returns>
        /// The sequence store successful flag.
        /// </returns>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        public bool StoreSequence(byte callerId)
        {
            // The value 1 starts the store; other values are not used by this class.
            ushort storeValue = 1; // no enum since the store value can be another value as 1 in future
            WriteValue(_storeSequenceObjectItem, storeValue, callerId);
            return true;
        }


        /// <summary>
        /// Retrieves the sequence number to be loaded by the function generator after reset.
        /// </summary>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>sequence number</returns>
        public int GetAutoLoadSequenceNumber(byte callerId)
        {
            int autoLoadSequenceNumber = 0;
            ReadValue(_autoLoadSequenceNumberObjectItem, ref autoLoadSequenceNumber, callerId);
            return autoLoadSequenceNumber;
        }

        /// <summary>
        /// Writes the sequence number to be loaded by the function generator after reset.
        /// </summary>
        /// <param name="sequenceNumber">The sequence number.</param>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>flag that an error occured</returns>
        public bool SetAutoLoadSequenceNumber(int sequenceNumber, byte callerId)
        {
            WriteValue(_autoLoadSequenceNumberObjectItem, sequenceNumber, callerId);

            return true;
        }

        /// <summary>
        /// The delete sequence value can only be written (deletes the defined sequence). Passing a sequence number of Uint32.MAX_VALUE deletes all function generator sequences from the flash. Default value is zero which indicates the next sequence from the flash.
        /// </summary>
        /// <param name="sequenceNumber">The sequence number.</param>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>flag that an error occured</returns>
        public bool DeleteSequence(uint sequenceNumber, byte callerId)
        {
            // Uint32.MaxValue deletes every sequence, so a caller passing uint.MaxValue by mistake
            // clears the whole library.
            WriteValue(_deleteSequenceObjectItem, sequenceNumber, callerId);

            return true;
        }

        /// <summary>
        /// Loads the function generator sequence with the associated sequence number from the flash to the sequencer memory. Only possible if the function generator is stopped.<br/>
        /// </summary>
        /// <param name="sequenceNumber">The sequence number.</param>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>
        ///   <c>true</c> if an error has happened
        /// </returns>
        public bool LoadSequence(uint sequenceNumber, byte callerId)
        {
            // The device only accepts the load while the function generator is stopped; the
            // returned true does not confirm that the load took place.
            WriteValue(_loadSequenceObjectItem, sequenceNumber, callerId);

            return true;
        }


        /// <summary>
        /// Gets all sequence information.
        /// </summary>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>The sequence information.</returns>
        public IList<ISequenceInformation> GetSequenceInformationList(byte callerId)
        {
            var sequences = new List<ISequenceInformation>();
            // The header size is read before the first header so each header read requests exactly
            // that many bytes and can be checked against it.
            var sequenceHeaderSize = GetSequenceHeaderSize(callerId);
            var numberOfSequences = GetNumberOfSequences(callerId);
            // With no sequences stored the first header is never requested and an empty list is
            // returned.
            if(numberOfSequences == 0)
                return sequences;

            var currentSequenceInformation = GetFirstSequenceInformation(sequenceHeaderSize, callerId);
            while (currentSequenceInformation != null)
            {
               sequences.Add(currentSequenceInformation);
               // The count read beforehand bounds the loop; the next header is only requested
               // while fewer sequences than that count have been collected, and a rejected header
               // ends the loop with the sequences gathered so far.
               currentSequenceInformation = sequences.Count < numberOfSequences ? GetNextSequenceInformation(sequenceHeaderSize, callerId) : null;
            }
            return sequences;
        }

        /// <summary>
        /// Gets the number of sequences.
        /// This method blocks the application logic layer until the value is received.
        /// </summary>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>The number of sequences.</returns>
        public uint GetNumberOfSequences(byte callerId)
        {
            uint numberOfSequences = 0;
            ReadValue(_numberOfSequencesObjectItem, ref numberOfSequences, callerId);
            return numberOfSequences;
        }

        /// <summary>
        /// Gets the sequence version.
        /// This method blocks the application logic layer until the value is received.
        /// </summary>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>The sequence version.</returns>
        public Version GetSequenceVersion(byte callerId)
        {
            uint dataRead = 0;
            ReadValue(_sequenceVersionObjectItem, ref dataRead, callerId);
            // BitConverter uses the machine byte order, so the byte positions used below assume a
            // little-endian host.
            var data = BitConverter.GetBytes(dataRead);
            // Same byte order as the header version: the highest byte becomes the major part, the
            // lowest the revision.
            return new Version(data[3], data[2], data[1], data[0]);
        }

        /// <summary>
        /// Gets the <see cref="ValueItem"/> representing the sequence number to be loaded.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller id (default = 0x00).</param>
        /// <returns>
        ///   <see cref="ValueItem"/> object
        /// </returns>
        public ValueItem GetSequenceNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_sequenceNumberObjectItem, updateFrequency, callerId);
        }

        /// <summary>
        /// Gets the <see cref="ValueItem"/> representing the name of the flash sequence to be loaded.
        /// </summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller id (default = 0x00).</param>
        /// <returns>
        ///   <see cref="ValueItem"/> object
        /// </returns>
        public ValueItem GetSequenceNameValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_sequenceNameObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceTimeStampValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_sequenceTimeStampObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStoreSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_storeSequenceObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetAutoLoadSequenceNumberValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_autoLoadSequenceNumberObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDeleteSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_deleteSequenceObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetLoadSequenceValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_loadSequenceObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetFirstSequenceHeaderValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_firstSequenceHeaderObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNextSequenceHeaderValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_nextSequenceHeaderObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetNumberOfSequencesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_numberOfSequencesObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetSequenceVersionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0x00)
        {
            return GetValueItem(_sequenceVersionObjectItem, updateFrequency, callerId);
        }

        #endregion // IFunctionGeneratorManagement implementation

        #region DataMonitoring implementation

        /// <summary>
        /// Resolves all object items for the current device type. If any lookup fails with
        /// ArgumentException or ValueItemException, every item is cleared so none are left half
        /// set, and false is returned.
        /// </summary>
        public override bool InitObjectItems()
        {
            var objectMapping = EFunctionsGroups.FunctionGeneratorManagement;
            var deviceObjectItemRepo = DeviceObjectItemRepository.Instance;
            Exception exception = null;
            try
            {
                _sequenceNumberObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.SequenceNumber);
                _sequenceNameObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.SequenceName);
                _sequenceTimeStampObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.SequenceTimeStamp);
                _storeSequenceObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.StoreSequence);
                _autoLoadSequenceNumberObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.AutoLoadSequenceNumber);
                _deleteSequenceObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.DeleteSequence);
                _loadSequenceObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.LoadSequence);
                _firstSequenceHeaderObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.FirstSequenceHeader);
                _nextSequenceHeaderObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.NextSequenceHeader);
                _numberOfSequencesObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.NumberOfSequences);
                _sequenceHeaderSizeObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.SequenceHeaderSize);
                _sequenceVersionObjectItem = deviceObjectItemRepo.GetDeviceObjectItem(DeviceType, objectMapping, EFunctionObject.SequenceVersion);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }
            if (exception != null)
            {
                // Items assigned before the failing lookup are discarded too, so afterwards either
                // all items are set or none.
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets every object item to null.
        /// </summary>
        public override void ResetObjectItems()
        {
            _sequenceNumberObjectItem = null;
            _sequenceNameObjectItem = null;
            _sequenceTimeStampObjectItem = null;
            _storeSequenceObjectItem = null;
            _autoLoadSequenceNumberObjectItem = null;
            _deleteSequenceObjectItem = null;
            _loadSequenceObjectItem = null;
            _firstSequenceHeaderObjectItem = null;
            _nextSequenceHeaderObjectItem = null;
            _numberOfSequencesObjectItem = null;
            _sequenceHeaderSizeObjectItem = null;
            _sequenceVersionObjectItem = null;
        }

        #endregion // DataMonitoring implementation

        #region private methods

        /// <summary>
        /// Reads the header of the first sequence in the library.
        /// </summary>
        /// <param name="sequenceHeaderSize">The size of a sequence header in bytes.</param>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>The sequence information or <c>null</c>.</returns>
        private ISequenceInformation GetFirstSequenceInformation(uint sequenceHeaderSize, byte callerId)
        {
            // Reads the first header; later headers must be read with the next header object in
            // order.
            byte[] data = ReadData(_firstSequenceHeaderObjectItem, sequenceHeaderSize, callerId);
            return GetSequenceInformation(sequenceHeaderSize, data);
        }

        /// <summary>
        /// Reads the header of the next sequence in the library.
        /// </summary>
        /// <param name="sequenceHeaderSize">The size of a sequence header in bytes.</param>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>The sequence information or <c>null</c>.</returns>
        private ISequenceInformation GetNextSequenceInformation(uint sequenceHeaderSize, byte callerId)
        {
            // Each read moves on to the following sequence on the device, so this must only be
            // called after the first header has been read.
            byte[] data = ReadData(_nextSequenceHeaderObjectItem, sequenceHeaderSize, callerId);
            return GetSequenceInformation(sequenceHeaderSize, data);
        }

        /// <summary>
        /// Gets the size of a sequence header in bytes.
        /// This method blocks the application logic layer until the value is received.
        /// </summary>
        /// <param name="callerId">The application id must be set by the application requestiong the data (default = 0x00).</param>
        /// <returns>The sequence header size.</returns>
        private uint GetSequenceHeaderSize(byte callerId)
        {
            uint sequenceHeaderSize = 0;
            ReadValue(_sequenceHeaderSizeObjectItem, ref sequenceHeaderSize, callerId);
            return sequenceHeaderSize;
        }

        /// <summary>
        /// Converts the raw header data into sequence information.
        /// </summary>
        /// <param name="sequenceHeaderSize">The size of a sequence header in bytes.</param>
        /// <param name="data">The raw header data.</param>
        /// <returns>The sequence information or <c>null</c> if the data is invalid.</returns>
        private ISequenceInformation GetSequenceInformation(uint sequenceHeaderSize, byte[] data)
        {
            // A header of any other length than the reported header size is rejected as null,
            // which ends the listing loop in GetSequenceInformationList early.
            if ((data == null) || (data.Length != sequenceHeaderSize))
                return null;

            // The array is pinned so the garbage collector cannot move it while PtrToStructure
            // reads from its raw address; the handle is released in the finally block even if
            // marshalling or conversion throws.
            var handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                // Copies the pinned bytes field by field per the Pack = 1 layout: 2+2+4+8+4+4
                // bytes of numbers, then 32 bytes for the name, 56 bytes in all. Reordering or
                // resizing a field in SequenceHeader shifts every later field.
                var header = (SequenceHeader)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(SequenceHeader));
                var timeStamp = TimeStampConverter.ConvertToTimeStamp(header.TimeStamp);
                var versionBytes = BitConverter.GetBytes(header.Version);
                // The version is packed one part per byte, most significant byte first. On a
                // little-endian machine 0x01020000 gives the bytes 00 00 02 01 and so the version
                // 1.2.0.0.
                var version = new Version(versionBytes[3], versionBytes[2], versionBytes[1], versionBytes[0]);

                SequenceInformation sequenceInformation;
                if (version >= _sequenceHeaderVersionWithWaveformSupport && EnumParser.TryParseEnum<Waveform>(header.FunctionType, out var waveform))
                {
                    sequenceInformation = new SequenceInformation(header.Name, header.Number, timeStamp, version, waveform);
                }
                else
                {
                    sequenceInformation = new SequenceInformation(header.Name, header.Number, timeStamp, version, null);
                }
                return sequenceInformation;
            }
            finally
            {
                handle.Free();
            }
        }

        #endregion // private methods

        /// <summary>
        /// The header of the sequence library to be able to access the sequences
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
        private struct SequenceHeader
        {
            /// <summary>
            /// Length of the header part in Bytes
            /// </summary>
            [MarshalAs(UnmanagedType.U2, SizeConst = 1)]
            public readonly ushort HeaderLength;

            /// <summary>
            /// output function of the function generator
            /// </summary>
            [MarshalAs(UnmanagedType.U2, SizeConst = 1)]
            public readonly ushort FunctionType;

            /// <summary>
            /// Full Length of the Sequence (Header + Data) in Bytes
            /// </summary>
            [MarshalAs(UnmanagedType.U4, SizeConst = 1)]
            public readonly uint Length;

            /// <summary>
            /// Timestamp (UTC) of the sequence to detect changes (uint64), is the number of ticks (100 ns) since 1.1.1970
            /// </summary>
            [MarshalAs(UnmanagedType.U8, SizeConst = 1)]
            public readonly ulong TimeStamp;

            /// <summary>
            /// Sequence number of this Sequence in the library (unique)
            /// </summary>
            [MarshalAs(UnmanagedType.U4, SizeConst = 1)]
            public readonly uint Number;

            /// <summary>
            /// Version of the library header
            /// </summary>
            [MarshalAs(UnmanagedType.U4, SizeConst = 1)]
            public readonly uint Version;

            /// <summary>
            /// Name to allow seq identification via Set/StopFunctionGenerator command possibility (starts always at a new line)
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public readonly string Name;
        }

        #endregion // methods
    }
}
