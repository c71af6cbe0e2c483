using System;

using Ixmeto.Common.Logging;

using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// <see cref="DataExchange"/> mediates access on the inter-device/DSP communication.
    /// </summary>
    public sealed class DataExchange : ApiBase
    {
        /// <summary>
        /// Read the UInt16 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>UInt16 value</returns>
        public ushort ReadUInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            try
            {
                // This read is the only one in the class without ThrowExceptionIfNotInitialized,
                // so the reader is called even when not initialized; once disconnected the reader
                // is null and the failure comes back through LogAndWrapException.
                return DataExchangeReader.ReadValue<UInt16>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the Int16 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>Int16 value</returns>
        public Int16 ReadInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            // Every read and write below first checks initialization, so once disconnected they
            // fail before the reader or writer is touched.
            ThrowExceptionIfNotInitialized();
            try
            {
                // The generic type argument gives the expected data type of the object; the reader
                // is passed the same address tuple of device, board, group index and object index.
                return DataExchangeReader.ReadValue<Int16>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the UInt32 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>UInt32 value</returns>
        public UInt32 ReadUInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return DataExchangeReader.ReadValue<UInt32>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the Int32 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>Int32 value</returns>
        public Int32 ReadInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return DataExchangeReader.ReadValue<Int32>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the Int64 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>Int64 value</returns>
        public Int64 ReadInt64Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return DataExchangeReader.ReadValue<Int64>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the UInt64 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>UInt64 value</returns>
        public UInt64 ReadUInt64Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                return DataExchangeReader.ReadValue<UInt64>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the Single value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>Single value</returns>
        public Single ReadSingleValue(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // ReadValue is called with float, which is the same type as the Single this method
                // returns.
                return DataExchangeReader.ReadValue<float>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the String value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <returns>String value</returns>
        public String ReadString(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The string read goes through the same generic path, with string as the type
                // argument.
                return DataExchangeReader.ReadValue<string>(deviceId, boardId, objectGroupIndex, objectIndex, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Read the byte value(s) of the specified object. If the objects' type is String, string.Length == dataSize must be true
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="dataSize">Size of the data or if the data item is a String, exact length of the String</param>
        /// <returns>byte array</returns>
        public byte[] ReadData(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, UInt32 dataSize)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Unlike the typed reads, the caller gives the size in bytes; for string objects
                // that size has to equal the exact string length.
                return DataExchangeReader.ReadData(deviceId, boardId, objectGroupIndex, objectIndex, dataSize, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the UInt16 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">UInt16 value</param>
        public void WriteUInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, UInt16 value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // Writes use the same addressing as reads, so an object read with one address
                // tuple is written back with the same tuple.
                DataExchangeWriter.WriteValue<UInt16>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the Int16 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">Int16 value</param>
        public void WriteInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, Int16 value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                DataExchangeWriter.WriteValue<Int16>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the UInt32 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">UInt32 value</param>
        public void WriteUInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, UInt32 value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                DataExchangeWriter.WriteValue<UInt32>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the Int32 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">Int32 value</param>
        public void WriteInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, Int32 value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                DataExchangeWriter.WriteValue<Int32>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the In64 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">Int64 value</param>
        public void WriteInt64Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, Int64 value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                DataExchangeWriter.WriteValue<Int64>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the UInt64 value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">UInt64 value</param>
        public void WriteUInt64Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, UInt64 value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                DataExchangeWriter.WriteValue<UInt64>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the Single value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">Single value</param>
        public void WriteSingleValue(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, Single value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                DataExchangeWriter.WriteValue<Single>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the String value of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="value">String value</param>
        public void WriteString(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, String value)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The string is handed to the writer unchanged; this method adds no check for null
                // or for length.
                DataExchangeWriter.WriteValue<String>(deviceId, boardId, objectGroupIndex, objectIndex, value, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Write the byte value(s) of the specified object.
        /// </summary>
        /// <param name="deviceId">Device Address in DataExchane</param>
        /// <param name="boardId">Board Adderss in DataExchane</param>
        /// <param name="objectGroupIndex">Device Board Group index</param>
        /// <param name="objectIndex">Device Board index</param>
        /// <param name="data">byte array</param>
        public void WriteData(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, byte[] data)
        {
            ThrowExceptionIfNotInitialized();
            try
            {
                // The byte array goes to the writer as given; this method does not check for null
                // or for length.
                DataExchangeWriter.WriteData(deviceId, boardId, objectGroupIndex, objectIndex, data, CallerId);
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// The private parameterless constructor keeps callers from building an instance outside
        /// the internal constructor.
        /// </summary>
        private DataExchange() { } // forcing factory creation
        #region Properties

        private DataExchangeReader DataExchangeReader { get; set; }
        private DataExchangeWriter DataExchangeWriter { get; set; }

        #endregion

        /// <summary>
        /// Both reader and writer are built on the same mediator, and the instance starts out
        /// connected.
        /// </summary>
        internal DataExchange(SystemMediator systemMediator, ILogging logger, byte callerId) : base(logger)
        {
            DataExchangeReader = new DataExchangeReader(systemMediator);
            DataExchangeWriter = new DataExchangeWriter(systemMediator);
            // Passing true here marks the instance as initialized straight after the reader and
            // writer exist.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            // The caller id is stored even on disconnect; any later call then fails the
            // initialization check.
            CallerId = callerId;
            Initialized = connected;
            if (!Initialized)
            {
                // Dropping the reader and writer on disconnect means reconnecting needs a new
                // instance, because SetConnection(true) does not rebuild them.
                DataExchangeReader = null;
                DataExchangeWriter = null;
            }
        }
    }

}
