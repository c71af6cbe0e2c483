/*
 * Wraps the device API's DataExchange so that typed reads and writes of device objects never throw
 * to the caller. Each object is addressed by device id, board id, object group index and object
 * index, which pass through unchanged. Reads return a (success, value) tuple whose value stays at
 * its default of 0 when the call fails; writes return only the success flag. Any exception,
 * including one caused by a missing factory instance or data exchange, is logged under the
 * Maintenance category with the indices in hex and turned into a false result.
 */
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.Common.Logging;
using System;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.Api;

namespace Ixmeto.G5.WebAPI.TopConDeviceServices
{
    public class TopConDataExchangeDev : ITopConDataExchange
    {
        /// <summary>
        /// Fetched on every access, never cached. If Instance or GetDataExchange yields null, the
        /// member call in each method throws NullReferenceException, and that method's catch turns
        /// it into a failure.
        /// </summary>
        private DataExchange DataExchange { get => G5FactorySystem.Instance?.GetDataExchange(); }


        protected readonly ILogging Log = new LoggingProvider().GetLogger("Maintenance");

        /// <summary>
        /// On failure the result is (false, 0), so callers must check the first element, because 0
        /// is also a valid reading.
        /// </summary>
        public (bool, short) ReadInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            bool success = true;
            Int16 numValue = 0;
            try
            {
                numValue = DataExchange.ReadInt16Value(deviceId, boardId, objectGroupIndex, objectIndex);
            }
            catch (Exception exc)
            {
                success = false;
                // Indices are logged in hex and ids in decimal; for example, objectGroupIndex 8192
                // prints as 0x2000.
                Log.LogError($"ReadInt16Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return (success, numValue);
        }

        /// <summary>
        /// Success starts true and is cleared only in the catch, so a write that returns normally
        /// counts as done.
        /// </summary>
        public bool WriteInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, Int16 value)
        {
            bool success = true;
            try
            {
                DataExchange.WriteInt16Value(deviceId, boardId, objectGroupIndex, objectIndex, value);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"WriteInt16Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return success;
        }

        /// <summary>
        /// Unsigned 16-bit read with the same pattern; a failed read again returns 0, which only
        /// the flag distinguishes from a real zero.
        /// </summary>
        public (bool, ushort) ReadUInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            bool success = true;
            ushort numValue = 0;
            try
            {
                numValue = DataExchange.ReadUInt16Value(deviceId, boardId, objectGroupIndex, objectIndex);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"ReadUInt16Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return (success, numValue);
        }
        
        /// <summary>
        /// The full ushort range 0 to 65535 passes straight through with no conversion.
        /// </summary>
        public bool WriteUInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, ushort value)
        {
            bool success = true;
            try
            {
                DataExchange.WriteUInt16Value(deviceId, boardId, objectGroupIndex, objectIndex, value);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"WriteUInt16Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return success;
        }


        /// <summary>
        /// Unsigned 32-bit read; a failure yields (false, 0).
        /// </summary>
        public (bool, uint) ReadUInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            bool success = true;
            uint numValue = 0;
            try
            {
                numValue = DataExchange.ReadUInt32Value(deviceId, boardId, objectGroupIndex, objectIndex);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"ReadUInt32Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return (success, numValue);
        }

        /// <summary>
        /// Mirrors the other writes: the only failure signal is the returned flag, and the
        /// exception detail goes to the log.
        /// </summary>
        public bool WriteUInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, uint value)
        {
            bool success = true;
            try
            {
                DataExchange.WriteUInt32Value(deviceId, boardId, objectGroupIndex, objectIndex, value);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"WriteUInt32Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return success;
        }

        /// <summary>
        /// Signed 32-bit read; negative readings come back unchanged, and a failure yields (false,
        /// 0).
        /// </summary>
        public (bool, int) ReadInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            bool success = true;
            int numValue = 0;
            try
            {
                numValue = DataExchange.ReadInt32Value(deviceId, boardId, objectGroupIndex, objectIndex);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"ReadInt32Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return (success, numValue);
        }

        /// <summary>
        /// Signed 32-bit write with the same catch-and-flag handling as the other writes.
        /// </summary>
        public bool WriteInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, int value)
        {
            bool success = true;
            try
            {
                DataExchange.WriteInt32Value(deviceId, boardId, objectGroupIndex, objectIndex, value);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"WriteInt32Value {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return success;
        }

        /// <summary>
        /// The value starts at 0, so a failed float read returns (false, 0.0), not NaN.
        /// </summary>
        public (bool, float) ReadSingleValue(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
        {
            bool success = true;
            float numValue = 0;
            try
            {
                numValue = DataExchange.ReadSingleValue(deviceId, boardId, objectGroupIndex, objectIndex);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"ReadSingleValue {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return (success, numValue);
        }

        /// <summary>
        /// Float write; the value is handed to DataExchange unchanged, and any exception from the
        /// call becomes false.
        /// </summary>
        public bool WriteSingleValue(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, float value)
        {
            bool success = true;
            try
            {
                DataExchange.WriteSingleValue(deviceId, boardId, objectGroupIndex, objectIndex, value);
            }
            catch (Exception exc)
            {
                success = false;
                Log.LogError($"WriteSingleValue {deviceId}, {boardId}, 0x{objectGroupIndex:X}, 0x{objectIndex:X} caught an exception {exc}");
            }
            return success;
        }
    }
}
