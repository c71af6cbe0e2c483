using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

// This is the accumulation point for all methods which are used to access values via value items.
// The central main idea is to map value item access failure to connection problems during communication.
// During setting/getting a value item value, communication errors can occur (timeouts, bad responses,...) these errors are returned as “CommResult”.

// For Values that can be accessed via requests, the CommError is mapped directly to the “error” of the request handling.
// Requests support in their request handling a error handling.

// The problem here is that this is more complicated because of the usage of value items and their streaming on “streaming mode” in a child thread.
// Value items cannot forward errors of communication because of their operation mode.

// So there must be a way to inform the application that an error occurred for getting a value item value.
// Because of this problem there should only be one way to get/set values via value item to the device, no direct communication anymore.

// Furthermore big data sets are a problem for using value items only.
// Because of this the set and get methodes offers data lists too which can be used for setting and getting these sets on one step.
namespace Ixmeto.G5.DeviceControl.ValueItems
{
    /// <summary>
    /// Every accessor returns a CommResultT rather than throwing, so streaming errors reach the
    /// caller. Pass a failed result to IsValueItemErrorConnectionProblem to decide whether to treat
    /// it as a lost connection.
    /// </summary>
    public interface IValueItemHelper
    {
        /// UInt8Values...
        CommResultT GetUInt8ValueFromDevice(byte callerId, IRequestData requestData, out byte value);
        
        /// <summary>
        /// When verifyWrite is null, the choice is left to the implementation. When true or false,
        /// it forces whether the written value is read back and checked.
        /// </summary>
        CommResultT SetUInt8ValueInDevice(byte callerId, IRequestData requestData, byte value,
            bool? verifyWrite = null);


        /// Int8Values...
        CommResultT GetInt8ValueFromDevice(byte callerId, IRequestData requestData, out sbyte value);
        
        /// <summary>
        /// The sbyte value is written as a single signed byte. The verifyWrite rules match the
        /// unsigned variant.
        /// </summary>
        CommResultT SetInt8ValueInDevice(byte callerId, IRequestData requestData, sbyte value,
            bool? verifyWrite = null);


        /// UInt16Values...
        CommResultT GetUInt16ValueFromDevice(byte callerId, IRequestData requestData, out ushort value);
        
        /// <summary>
        /// For the 16-bit setter, verifyWrite follows the same null, true and false rules as the
        /// 8-bit setters.
        /// </summary>
        CommResultT SetUInt16ValueInDevice(byte callerId, IRequestData requestData, ushort value,
            bool? verifyWrite = null);


        /// Int16Values...
        CommResultT GetInt16ValueFromDevice(byte callerId, IRequestData requestData, out short value);
        
        /// <summary>
        /// The signed 16-bit setter uses the same verifyWrite rules as the other setters.
        /// </summary>
        CommResultT SetInt16ValueInDevice(byte callerId, IRequestData requestData, short value,
            bool? verifyWrite = null);


        /// UInt32Values...
        CommResultT GetUInt32ValueFromDevice(byte callerId, IRequestData requestData, out uint value,
            int answerTimeout = 0);
        
        /// <summary>
        /// From 32 bits up, the setters take an optional answerTimeout. A value of 0 means no
        /// explicit timeout is given, so the implementation chooses one.
        /// </summary>
        CommResultT SetUInt32ValueInDevice(byte callerId, IRequestData requestData, uint value,
            bool? verifyWrite = null, int answerTimeout = 0);


        /// Int32Values...
        CommResultT GetInt32ValueFromDevice(byte callerId, IRequestData requestData, out int value,
            int answerTimeout = 0);
        
        /// <summary>
        /// The signed 32-bit setter uses the same verifyWrite and answerTimeout rules as the
        /// unsigned one.
        /// </summary>
        CommResultT SetInt32ValueInDevice(byte callerId, IRequestData requestData, int value,
            bool? verifyWrite = null, int answerTimeout = 0);


        /// SingleValues...
        CommResultT GetSingleValueFromDevice(byte callerId, IRequestData requestData, out float value,
            int answerTimeout = 0);
        
        /// <summary>
        /// A float written with verifyWrite compares as read back from the device.
        /// </summary>
        CommResultT SetSingleValueInDevice(byte callerId, IRequestData requestData, float value,
            bool? verifyWrite = null, int answerTimeout = 0);


        /// UInt64Values...
        CommResultT GetUInt64ValueFromDevice(byte callerId, IRequestData requestData, out ulong value,
            int answerTimeout = 0);
        
        /// <summary>
        /// 64-bit values can take longer to transfer, so raise answerTimeout above 0 when the
        /// default is too short.
        /// </summary>
        CommResultT SetUInt64ValueInDevice(byte callerId, IRequestData requestData, ulong value,
            bool? verifyWrite = null, int answerTimeout = 0);


        /// Int64Values...
        CommResultT GetInt64ValueFromDevice(byte callerId, IRequestData requestData, out long value,
            int answerTimeout = 0);
        
        /// <summary>
        /// The signed 64-bit setter takes the same optional verifyWrite and answerTimeout as the
        /// unsigned one.
        /// </summary>
        CommResultT SetInt64ValueInDevice(byte callerId, IRequestData requestData, long value,
            bool? verifyWrite = null, int answerTimeout = 0);


        /// DoubleValues...
        CommResultT GetDoubleValueFromDevice(byte callerId, IRequestData requestData, out double value,
            int answerTimeout = 0);
        
        /// <summary>
        /// A double written with verifyWrite compares as read back from the device.
        /// </summary>
        CommResultT SetDoubleValueInDevice(byte callerId, IRequestData requestData, double value,
            bool? verifyWrite = null, int answerTimeout = 0);


        /// StringValues...
        CommResultT GetStringValueFromDevice(byte callerId, IRequestData requestData, out string value);

        /// <summary>
        /// Strings take no answerTimeout and use the implementation's default timing.
        /// </summary>
        CommResultT SetStringValueInDevice(byte callerId, IRequestData requestData, string value,
            bool? verifyWrite = null);


        /// BlockValues...
        CommResultT GetDataBlockValueFromDevice(byte callerId, IRequestData requestData, out byte[] data,
            uint blockSize, ushort transferSize, int answerTimeOut = 0);

        /// <summary>
        /// The data is sent in chunks of transferSize bytes. For example, 1000 bytes with a
        /// transferSize of 256 goes out in 4 transfers. The getter also takes an expected
        /// blockSize.
        /// </summary>
        CommResultT SetDataBlockValueInDevice(byte callerId, IRequestData requestData, byte[] data,
            ushort transferSize, int answerTimeout = 0);


        /// <summary>
        /// Returns true when a failed result should be handled as a connection loss rather than a
        /// value error.
        /// </summary>
        bool IsValueItemErrorConnectionProblem(CommResultT error);
    }
}
