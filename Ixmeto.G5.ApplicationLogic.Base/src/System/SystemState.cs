/*
 * Reports which devices of the system have pending incidents as a per-device bit mask, on top of
 * the inherited State handling. The constructor resolves object items for the SystemState function
 * group: the inherited items first, then the incident mask item and the device count item from the
 * IO group. GetIncidentMask reads the device count and then the mask on every call, and
 * HasDeviceIncident picks a single bit out of that freshly read mask.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections;
using System.Diagnostics;
using D_Family = Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    public sealed class SystemState : State, ISystemState
    {
        public SystemState(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, ISystem system)
            : base(valueItemFactory, valueItemHelper, topConIo, system)
        {
            InitObjectItems();
        }

        public BitArray GetIncidentMask(byte callerId)
        {
            ushort numberOfDevices = 0;
            ReadValue(_numberOfDevicesObjectItem, ref numberOfDevices, callerId);

            byte[] data;
            // Multi-word masks are read as raw bytes; otherwise the whole mask fits one 32-bit
            // word.
            if (_incidentMaskDeviceObjectItem.MaximumDataLength > 1) // more than 32 devices available
            {
                // Rounds up to whole 32-bit words of 4 bytes each: for 40 devices Ceiling(1.25) =
                // 2 words, so 8 bytes are read; 0 devices reads 0 bytes.
                var maskLengthInBytes = (uint)Math.Ceiling(numberOfDevices / 32.0) * 4;
                data = ReadData(_incidentMaskDeviceObjectItem, maskLengthInBytes, callerId);
            }
            else
            {
                uint bits = 0;
                ReadValue(_incidentMaskDeviceObjectItem, ref bits, callerId);
                // Turns the word into 4 bytes in machine byte order; on a little-endian machine
                // bit i of the word becomes bit i of the BitArray below, since BitArray takes the
                // lowest bit of each byte first.
                data = BitConverter.GetBytes(bits);
            }

            Debug.Assert(data != null, "Read data is 'null'");
            var bitArrayRead = new BitArray(data);
            // Keeps only the first numberOfDevices bits and drops the padding of the last word;
            // e.g. 40 devices keep bits 0 to 39 of the 64 bits read.
            var bitArray = new BitArray(numberOfDevices);
            for (int i = 0; i < numberOfDevices; i++)
            {
                bitArray[i] = bitArrayRead[i];
            }
            return bitArray;
        }

        public bool HasDeviceIncident(ushort deviceId, byte callerId)
        {
            // The local device id maps to bit 0; every other id is used directly as its bit index.
            int bitIndex = (deviceId != TopCon5Io.LocalDeviceId) ? deviceId : 0;

            var bitArray = GetIncidentMask(callerId);

            // An id at or past the current device count has no bit; with 5 devices, ids 5 and up
            // throw.
            if (bitIndex >= bitArray.Count)
            {
                throw new ArgumentOutOfRangeException("deviceId");
            }

            return bitArray[bitIndex];
        }

        public ValueItem GetIncidentMaskValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_incidentMaskDeviceObjectItem, updateFrequency, callerId);
        }

        public override bool InitObjectItems()
        {
            // The protected overload's result is not passed on, so this reports true even when a
            // lookup failed.
            InitObjectItems(DeviceObjectItemMapping.EFunctionsGroups.SystemState);
            return true;
        }

        public override void ResetObjectItems()
        {
            // Clears the inherited items first, so a failed lookup in InitObjectItems leaves
            // neither the inherited nor this class's items set.
            base.ResetObjectItems();
            _incidentMaskDeviceObjectItem = null;
            _numberOfDevicesObjectItem = null;
        }

        #region protected

        /// <summary>
        /// Initializes the object items for the specified function group
        /// </summary>
        /// <param name="functionsGroup"></param>
        /// <returns>True, if initialization was successful, otherwise false</returns>
        protected override bool InitObjectItems(DeviceObjectItemMapping.EFunctionsGroups functionsGroup)
        {
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }
            var deviceObjectItemRepository = DeviceObjectItemMapping.DeviceObjectItemRepository.Instance;

            Exception exception = null;
            try
            {
                _incidentMaskDeviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, functionsGroup, DeviceObjectItemMapping.EFunctionObject.IncidentMask);
                // The device count is looked up in the IO group regardless of the functionsGroup
                // passed in.
                _numberOfDevicesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(this.DeviceType, DeviceObjectItemMapping.EFunctionsGroups.IO, DeviceObjectItemMapping.EFunctionObject.NUMBER_OF_DEVICES);
            }
            catch (ArgumentException ex)
            {
                exception = ex;
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                this.ResetObjectItems();
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion protected


        #region private members
        /// <summary>
        /// Resolved by InitObjectItems and read by GetIncidentMask together with the device count
        /// item.
        /// </summary>
        private IDeviceObjectItem _incidentMaskDeviceObjectItem = null;
        private IDeviceObjectItem _numberOfDevicesObjectItem = null;
        #endregion
    }
}
