using System;

using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.DeviceControl.ValueItems
{
    /// <summary>
    /// Base class for the implementation of the  Interface IValueItemHelper.
    /// The basic implementations for Set/get ValueItems is implemented here.
    /// The derived classes mainly have to override the 
    /// the Factory ValueItemFactory the  ValueItemHelper work with
    /// </summary>
    public class ValueItemHelperBase : IValueItemHelper
    {
        #region Private Fields
        /// <summary>
        /// SyncLock is never taken in this class. Accesses through the shared factory items are not
        /// serialized here.
        /// </summary>
        private static readonly object SyncLock = new object();
        #endregion

        #region IValueItemHelper Members

        /// <summary>
        /// Default target, the devices Operation: 
        ///             0x00 = Device, 0x01 = Hardware Simulation, 0x02 = Valid
        /// </summary>
        private DeviceIoSink Target { get; }

        /// <summary>
        /// Logging for all TopControl5DeviceControlLogging
        /// </summary>
        private ILogging Logger { get { return TopControl5DeviceControlLogging.Instance.AssemblyLogger; } }
        #endregion


        #region Private Properties
        private ValueItemFactoryBase ValItemFactory { get; }
        #endregion

        /// <summary>
        /// Constructor of ValueItemHelper Class
        /// </summary>
        public ValueItemHelperBase(ValueItemFactoryBase valItemFactory)
        {
            // Target is fixed to Hardware for every access made through this helper. It cannot be
            // changed after construction.
            Target = DeviceIoSink.Hardware;
            // The factory is stored without a null check. A null factory only fails later, on the
            // first value access.
            ValItemFactory = valItemFactory;
        }

        #region DataAccess via ValueItem

        /// <summary>
        /// Set the value of a ValueItem of type 16 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt8 to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetUInt8ValueInDevice(byte callerId, IRequestData requestData, byte value, bool? verifyWrite)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            // The factory result is cast with "as". A wrong item type for the requested data is
            // therefore reported the same way as no item at all, with the ValueItemException
            // below.
            var valueItem16Bit = ValItemFactory.GetValueItem<byte>(callerId, requestData, verifyWrite, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            // Assigning the byte to UnsignedValue widens it into the 16-bit item with no loss. For
            // example, 0xFF is written as 0x00FF.
            valueItem16Bit.UnsignedValue = value;
            return SetValue(valueItem16Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 16 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt8 read from the device</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetUInt8ValueFromDevice(byte callerId, IRequestData requestData, out byte value)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            // Reads pass the default for verifyWrite, which is null for bool?. Verification does
            // not apply to a read.
            var valueItem16Bit = ValItemFactory.GetValueItem<byte>(callerId, requestData, default, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            // The value is assigned whatever ret is. On a failed read the out value holds whatever
            // the item contained, so only an OK result makes it meaningful.
            CommResultT ret = GetValue(valueItem16Bit);
            // The value is truncated to the low 8 bits of the 16-bit item. For example, 0x01A5
            // returns 0xA5. The value is also assigned when ret is not OK, so callers must check
            // ret before trusting it.
            value = (byte)valueItem16Bit.UnsignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 16 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value - Unsigned is cast to signed
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt8, unsigned is cast to signed to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetInt8ValueInDevice(byte callerId, IRequestData requestData, sbyte value, bool? verifyWrite)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem16Bit = ValItemFactory.GetValueItem<sbyte>(callerId, requestData, verifyWrite, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            // The sbyte is sign-extended into the 16-bit signed value. For example, -1 is written
            // as 0xFFFF.
            valueItem16Bit.SignedValue = value;
            return SetValue(valueItem16Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 16 Bit with the specified
        /// CallerId  the specified RequestData from the device - Value is cast to unsigned.
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt8, value is cast to unsigned read from the device</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetInt8ValueFromDevice(byte callerId, IRequestData requestData, out sbyte value)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem16Bit = ValItemFactory.GetValueItem<sbyte>(callerId, requestData, default, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            CommResultT ret = GetValue(valueItem16Bit);
            // The narrowing cast keeps only the low byte. For example, 0x0180 read as signed
            // returns -128.
            value = (sbyte)valueItem16Bit.SignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 16 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt16 to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetUInt16ValueInDevice(byte callerId, IRequestData requestData, ushort value, bool? verifyWrite)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem16Bit = ValItemFactory.GetValueItem<ushort>(callerId, requestData, verifyWrite, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem16Bit.UnsignedValue = value;
            return SetValue(valueItem16Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 16 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt16 read from the device</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetUInt16ValueFromDevice(byte callerId, IRequestData requestData, out ushort value)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem16Bit = ValItemFactory.GetValueItem<ushort>(callerId, requestData, default, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            CommResultT ret = GetValue(valueItem16Bit);
            value = valueItem16Bit.UnsignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 16 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Int16 to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetInt16ValueInDevice(byte callerId, IRequestData requestData, short value, bool? verifyWrite)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem16Bit = ValItemFactory.GetValueItem<short>(callerId, requestData, verifyWrite, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem16Bit.SignedValue = value;
            return SetValue(valueItem16Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 16 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Int16 read from the device</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetInt16ValueFromDevice(byte callerId, IRequestData requestData, out short value)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem16Bit = ValItemFactory.GetValueItem<short>(callerId, requestData, default, Target) as ValueItem16Bit;
            if (valueItem16Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            CommResultT ret = GetValue(valueItem16Bit);
            value = valueItem16Bit.SignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 32 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt32 to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        ///  <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetUInt32ValueInDevice(byte callerId, IRequestData requestData, uint value, bool? verifyWrite, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem32Bit = ValItemFactory.GetValueItem<uint>(callerId, requestData, verifyWrite, Target) as ValueItem32Bit;
            if (valueItem32Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            // The timeout is set before the value and before SetValue, because Update consumes it
            // during the write.
            valueItem32Bit.WriteAnswerTimeout = answerTimeout;
            valueItem32Bit.UnsignedValue = value;
            return SetValue(valueItem32Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 32 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt32 read from the device</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetUInt32ValueFromDevice(byte callerId, IRequestData requestData, out uint value, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem32Bit = ValItemFactory.GetValueItem<uint>(callerId, requestData, default, Target) as ValueItem32Bit;
            if (valueItem32Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            // The setting is named WriteAnswerTimeout but is applied on reads too. Here it governs
            // the answer timeout of this read's Update.
            valueItem32Bit.WriteAnswerTimeout = answerTimeout;
            var ret = GetValue(valueItem32Bit);
            value = valueItem32Bit.UnsignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 32 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Int32 to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetInt32ValueInDevice(byte callerId, IRequestData requestData, int value, bool? verifyWrite, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem32Bit = ValItemFactory.GetValueItem<int>(callerId, requestData, verifyWrite, Target) as ValueItem32Bit;
            if (valueItem32Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem32Bit.WriteAnswerTimeout = answerTimeout;
            valueItem32Bit.SignedValue = value;
            return SetValue(valueItem32Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 32 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Int32 read from the device</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetInt32ValueFromDevice(byte callerId, IRequestData requestData, out int value, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem32Bit = ValItemFactory.GetValueItem<int>(callerId, requestData, default, Target) as ValueItem32Bit;
            if (valueItem32Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem32Bit.WriteAnswerTimeout = answerTimeout;
            var ret = GetValue(valueItem32Bit);
            value = valueItem32Bit.SignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 32 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Single to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetSingleValueInDevice(byte callerId, IRequestData requestData, Single value, bool? verifyWrite, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem32Bit = ValItemFactory.GetValueItem<Single>(callerId, requestData, verifyWrite, Target) as ValueItem32Bit;
            if (valueItem32Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem32Bit.WriteAnswerTimeout = answerTimeout;
            valueItem32Bit.FloatValue = value;
            return SetValue(valueItem32Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 32 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Single read from the device</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetSingleValueFromDevice(byte callerId, IRequestData requestData, out Single value, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem32Bit = ValItemFactory.GetValueItem<float>(callerId, requestData, default, Target) as ValueItem32Bit;
            if (valueItem32Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem32Bit.WriteAnswerTimeout = answerTimeout;
            var ret = GetValue(valueItem32Bit);
            value = valueItem32Bit.FloatValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 64 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt64 to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        ///  <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetUInt64ValueInDevice(byte callerId, IRequestData requestData, ulong value, bool? verifyWrite, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem64Bit = ValItemFactory.GetValueItem<ulong>(callerId, requestData, verifyWrite, Target) as ValueItem64Bit;
            if (valueItem64Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem64Bit.WriteAnswerTimeout = answerTimeout;
            valueItem64Bit.UnsignedValue = value;
            return SetValue(valueItem64Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 64 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type UInt64 read from the device</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetUInt64ValueFromDevice(byte callerId, IRequestData requestData, out ulong value, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem64Bit = ValItemFactory.GetValueItem<ulong>(callerId, requestData, default, Target) as ValueItem64Bit;
            if (valueItem64Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem64Bit.WriteAnswerTimeout = answerTimeout;
            var ret = GetValue(valueItem64Bit);
            value = valueItem64Bit.UnsignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 64 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Int64 to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetInt64ValueInDevice(byte callerId, IRequestData requestData, long value, bool? verifyWrite, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem64Bit = ValItemFactory.GetValueItem<long>(callerId, requestData, verifyWrite, Target) as ValueItem64Bit;
            if (valueItem64Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem64Bit.WriteAnswerTimeout = answerTimeout;
            valueItem64Bit.SignedValue = value;
            return SetValue(valueItem64Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 64 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Int64 read from the device</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetInt64ValueFromDevice(byte callerId, IRequestData requestData, out long value, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem64Bit = ValItemFactory.GetValueItem<long>(callerId, requestData, default, Target) as ValueItem64Bit;
            if (valueItem64Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem64Bit.WriteAnswerTimeout = answerTimeout;
            var ret = GetValue(valueItem64Bit);
            value = valueItem64Bit.SignedValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type 64 Bit with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Double to be written into the device</param>
        ///  <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetDoubleValueInDevice(byte callerId, IRequestData requestData, double value, bool? verifyWrite, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem64Bit = ValItemFactory.GetValueItem<double>(callerId, requestData, verifyWrite, Target) as ValueItem64Bit;
            if (valueItem64Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem64Bit.WriteAnswerTimeout = answerTimeout;
            valueItem64Bit.FloatValue = value;
            return SetValue(valueItem64Bit, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type 64 Bit with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type Double read from the device</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetDoubleValueFromDevice(byte callerId, IRequestData requestData, out double value, int answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItem64Bit = ValItemFactory.GetValueItem<double>(callerId, requestData, default, Target) as ValueItem64Bit;
            if (valueItem64Bit == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItem64Bit.WriteAnswerTimeout = answerTimeout;
            var ret = GetValue(valueItem64Bit);
            value = valueItem64Bit.FloatValue;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItem of type String with the specified 
        /// CallerId  the specified RequestData to the specified value
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type String to be written into the device</param>
        /// <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetStringValueInDevice(byte callerId, IRequestData requestData, string value, bool? verifyWrite)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItemString = ValItemFactory.GetValueItem<string>(callerId, requestData, verifyWrite, Target) as ValueItemString;
            if (valueItemString == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                            requestData.DeviceType, requestData.Index, requestData.SubIndex));

            // The string is assigned as given, including null or empty. No length or null check is
            // made here.
            valueItemString.Value = value;
            return SetValue(valueItemString, verifyWrite);
        }

        /// <summary>
        /// Gets the value of a ValueItem of type String with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="value">Value of type String read from the device</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetStringValueFromDevice(byte callerId, IRequestData requestData, out string value)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItemString = ValItemFactory.GetValueItem<string>(callerId, requestData, default, Target) as ValueItemString;
            if (valueItemString == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            CommResultT ret = GetValue(valueItemString);
            value = valueItemString.Value;
            return ret;
        }

        /// <summary>
        /// Set the value of a ValueItemBlock with the specified 
        /// CallerId  the specified RequestData to the specified value of type byte[]
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="data">Value of type byte[] to be written into the device</param>
        /// <param name="transferSize">maximum transferUnit</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT SetDataBlockValueInDevice(byte callerId, IRequestData requestData, byte[] data, UInt16 transferSize, Int32 answerTimeout)
        {
            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            // Unlike the other setters, this overload of GetValueItem takes no verifyWrite.
            // SetValue is then called with null, so the item's configured ReadAfterWrite is always
            // kept for block writes.
            var valueItemBlock = ValItemFactory.GetValueItem<byte[]>(callerId, requestData, Target) as ValueItemBlock;
            if (valueItemBlock == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            // MaxTransferUnit is applied before the data is assigned, and all of this must be set
            // before SetValue runs Update.
            valueItemBlock.MaxTransferUnit = transferSize;
            valueItemBlock.WriteAnswerTimeout = answerTimeout;
            // BlockSize is taken from data.Length, so the whole array is written. A null data
            // throws NullReferenceException here, not ArgumentNullException.
            valueItemBlock.BlockSize = data.Length;
            valueItemBlock.ByteArray = data;
            return SetValue(valueItemBlock, null);
        }

        /// <summary>
        /// Gets the value of a ValueItemBlock with the specified
        /// CallerId  the specified RequestData from the device
        /// </summary>
        /// <param name="callerId">CallerId used for the Value Item access</param>
        /// <param name="requestData">RequestData for which the ReadAfterWrte is set</param>
        /// <param name="data">Value of type byte[] read from the device</param>
        /// <param name="blockSize">in bytes</param>
        /// <param name="transferSize">maximum transferUnit</param>
        /// <param name="answerTimeout">in milliseconds</param>
        /// <returns>if no error a DeviceAccess.CommResult.OK is returned else the error code is returned</returns>
        /// <exception cref="ValueItemException"> is thrown if the ValueItem Factory can not deliver an instance of a ValueItem </exception>
        /// <exception cref="ArgumentNullException"> for null values passed in calls </exception>
        public CommResultT GetDataBlockValueFromDevice(byte callerId, IRequestData requestData, out byte[] data, UInt32 blockSize, UInt16 transferSize, Int32 answerTimeout)
        {
            // This check must stay ahead of the cast to int below. A blockSize above
            // Int32.MaxValue would otherwise wrap to a negative BlockSize. It runs before the
            // requestData null check, so an oversized size wins even when requestData is null.
            if (blockSize > Int32.MaxValue)
                throw new Exception(" ValueItemHelper -- ReadDataBlock called with a block size [ value="+blockSize.ToString()+"] that exceeds the maximum ( Int32.MaxValue ="+Int32.MaxValue.ToString()+"]. ");

            if (requestData == null)
                throw new ArgumentNullException(nameof(requestData));
            var valueItemBlock = ValItemFactory.GetValueItem<byte[]>(callerId, requestData, default, Target) as ValueItemBlock;
            if (valueItemBlock == null)
                throw new ValueItemException(String.Format("Cannot create value item for DeviceType 0x{0:X02} | Index 0x{1:X04} | SubIndex 0x{2:X02}",
                    requestData.DeviceType, requestData.Index, requestData.SubIndex));

            valueItemBlock.MaxTransferUnit = transferSize;
            valueItemBlock.WriteAnswerTimeout = answerTimeout;
            // The cast is lossless here because the check above limits blockSize to at most
            // Int32.MaxValue.
            valueItemBlock.BlockSize = (int)blockSize;

            // BlockSize, MaxTransferUnit and WriteAnswerTimeout are all set on the item before
            // GetValue. Update reads them during the transfer.
            var ret = GetValue(valueItemBlock);
            // On any non-OK result the caller gets an empty array, never null and never partial
            // data.
            data = new byte[0];
            if (ret == CommResultT.ESuccess)
            {
                // The copy uses BlockSize as read back from the item after Update, not the
                // requested blockSize, so the array length follows whatever the item holds after
                // the transfer. Copying gives the caller its own array instead of the item's
                // buffer.
                data = new byte[valueItemBlock.BlockSize];
                Array.Copy(valueItemBlock.ByteArray, data, valueItemBlock.BlockSize);
            }
            return ret;
        }

        #endregion

        #region ValueItem management

        /// <summary>
        /// Create a user defined ValueItem in the ValueItem cache for read and/or write access with the specified
        /// CallerId, the specified DataType, the specified RequestData and the specified ReadAfterWriteBehavior.
        /// If a user defined ValueItem for the specified DataType and callerId and requestData is already in the ValueItem cache , no more value item will be created.
        /// </summary>
        /// <typeparam name="T">Data Type</typeparam>
        /// <param name="callerId">CallerId used to identify the access</param>
        /// <param name="requestData">RequestData which identifies the device access </param>
        /// <param name="verifyWrite">if set to <c>true</c> the written value will be verified</param>
        /// <param name="errorMessage">The error message.</param>
        public void CreateUserDefinedValueItem<T>(byte callerId, IRequestData requestData, bool verifyWrite, out string errorMessage)
        {
            errorMessage = string.Empty;
            // GetUserDefinedValueItem is asked for the item. Per the summary, an already cached
            // item for the same key is reused, so repeated calls with the same arguments create
            // nothing new.
            var valueItem = ValItemFactory.GetUserDefinedValueItem<T>(callerId, requestData, verifyWrite);
            if (valueItem == null)
            {
                // Failure is reported only through errorMessage, never by an exception. An empty
                // errorMessage means success. requestData is not null-checked before use here.
                errorMessage =
                    string.Format(
                        "Error by AddCustomValueItem \n" +
                        "callerId={0}\n" +
                        "index={1}\n" +
                        "subIndex={2}",
                            callerId, requestData.Index, requestData.SubIndex);
            }
        }
        #endregion

        #region Error Helpers

        /// <summary>
        /// Check for communication problems and/or protocol violations to the caller.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <returns>
        ///   <c>true</c> if [is value item error connection problem] [the specified error]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValueItemErrorConnectionProblem(CommResultT error)
        {
            // Only these three results count as connection problems, and only they are logged as a
            // warning. Every other result, OK included, returns false without logging.
            switch (error)
            {
                case CommResultT.ERs232TalkErrRs232:
                case CommResultT.ERs232TalkErrNotOpen:
                case CommResultT.ERs232TalkErrSync:
                    Logger.LogWarning($"ValueItemHelper - Connection Problem detected: {error} ");
                    return true;
            }

            return false;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Set the value of the value item. Update the value item and get the answer of this call.
        /// </summary>
        /// <param name="valueItem">The value item.</param>
        /// <param name="verifyWrite">Overrides the ReadAfterWrite Parameter of the ValueItem if set to <c>true</c> the written value will be verified</param>
        /// <returns>
        /// Communication result
        /// </returns>
        /// <exception cref="System.ArgumentNullException">For null parameter passed to the method.</exception>
        private CommResultT SetValue(ValueItem valueItem, bool? verifyWrite)
        {
            // SetValue and GetValue only receive items already checked in the public methods. This
            // guard protects direct callers inside the class.
            if (valueItem == null)
                throw new ArgumentNullException(nameof(valueItem));

            // Holds the item's own ReadAfterWrite only when it is overridden. Staying null when
            // verifyWrite is null tells the finally block there is nothing to restore.
            bool? readAfterWrite = null;
            try
            {
                // A null verifyWrite keeps the item's configured ReadAfterWrite. True or false
                // overrides it for this single Update only.
                if (verifyWrite.HasValue)
                {
                    // The old value must be captured before the override is assigned. Otherwise
                    // the finally block would restore the override instead of the original.
                    readAfterWrite = valueItem.ReadAfterWrite;
                    valueItem.ReadAfterWrite = verifyWrite.Value;
                }

                valueItem.Update();
            }
            finally
            {
                // The restore runs even if Update throws. The item comes from the factory, so
                // without this an override could persist on that instance for later accesses that
                // pass no verifyWrite.
                if (readAfterWrite.HasValue)
                {
                    valueItem.ReadAfterWrite = readAfterWrite.Value;
                }
            }

            // The result is read after the restore. Restoring ReadAfterWrite does not change
            // Result, so the caller gets the outcome of this Update.
            return valueItem.Result;
        }

        /// <summary>
        /// Get the value of the value item. Update the value item and get the answer of this call.
        /// </summary>
        /// <param name="valueItem">The value item.</param>
        /// <returns>
        /// Communication result
        /// </returns>
        /// <exception cref="System.ArgumentNullException">For null parameter passed to the method.</exception>
        private CommResultT GetValue(ValueItem valueItem)
        {
            if (valueItem == null)
                throw new ArgumentNullException(nameof(valueItem));

            // Update does the device transfer. Its outcome is reported through Result rather than
            // a return value, so Result must be read after Update and not before.
            valueItem.Update();
            return valueItem.Result;
        }
        #endregion
    }
}
