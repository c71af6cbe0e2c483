/*
 * Defines how a caller configures and runs a CAN message interface. The caller moves it through
 * configuration and communication requests, walks and edits its message list, and sets per-message
 * identifiers, send properties, data length and signals picked by CanMpSignalNumber. Message-level
 * accessors such as GetCanId take no message index, so which message they address depends on state
 * the implementation keeps between calls. Request methods return void, so any outcome has to be
 * queried separately, for example through GetRequestReturnCode, GetInterfaceState or
 * GetLastConfigurationError. Every member takes an optional callerId byte that defaults to 0.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.Device.CanMp
{
    using global::System;

    public interface ICanMp
    {
        CanMpInterfaceState GetInterfaceState(byte callerId = 0);

        CanMpConfigurationError GetLastConfigurationError(byte callerId = 0);

        UInt16 GetNumberOfMessages(byte callerId = 0);

        /// <summary>
        /// The five configuration and communication requests take no argument besides callerId and
        /// hand nothing back to the caller.
        /// </summary>
        void StartConfigurationRequest(byte callerId = 0);

        void FinalizeConfigurationRequest(byte callerId = 0);

        void StartCommunicationRequest(byte callerId = 0);

        void StopCommunicationRequest(byte callerId = 0);

        void ResetConfigurationRequest(byte callerId = 0);

        /// <summary>
        /// Both return void, so whatever message they reach is not given to the caller. Its fields
        /// are read through the index-free accessors such as GetCanId.
        /// </summary>
        void GetFirstMessage(byte callerId = 0);

        void GetNextMessage(byte callerId = 0);


        /// <summary>
        /// These likewise take no message argument, so which message they create, update or delete
        /// is decided by state inside the implementation.
        /// </summary>
        void CreateOrUpdateMessage(byte callerId = 0);

        void DeleteMessage(byte callerId = 0);

        /// <summary>
        /// Scale factors for signals 1 to 3 are exposed here as plain floats. This is separate from
        /// GetSignalScaleFactor, which picks a signal by CanMpSignalNumber and returns a
        /// CanMpSignalScaleFactor instead.
        /// </summary>
        float GetSignalScaleFactor1(byte callerId = 0);

        void SetSignalScaleFactor1(float scaleFactor, byte callerId = 0);

        float GetSignalScaleFactor2(byte callerId = 0);

        void SetSignalScaleFactor2(float scaleFactor, byte callerId = 0);

        float GetSignalScaleFactor3(byte callerId = 0);

        void SetSignalScaleFactor3(float scaleFactor, byte callerId = 0);

        CanBaudRate GetCanBaudRate(byte callerId = 0);

        void SetCanBaudRate(CanBaudRate baudRate, byte callerId = 0);

        void EnableExtendedCanIdFrameFormat(byte callerId = 0);

        void DisableExtendedCanIdFrameFormat(byte callerId = 0);

        bool IsExtendedCanIdFrameFormatEnabled(byte callerId = 0);


        string GetConfigurationName(byte callerId = 0);

        void SetConfigurationName(string name, byte callerId = 0);

        UInt16 GetConfigurationVersion(byte callerId = 0);


        /// <summary>
        /// CAN identifiers are 11 bits in the standard frame format and 29 bits in the extended
        /// one, so a UInt32 holds either form.
        /// </summary>
        UInt32 GetCanId(byte callerId = 0);
        void SetCanId(UInt32 id, byte callerId = 0);
        bool GetHasCanIdExtendedFrameFormat(byte callerId = 0);
        void SetHasCanIdExtendedFrameFormat(bool hasExtendedFrameFormat, byte callerId = 0);
        /// <summary>
        /// Send behaviour is given two ways: an ICanMpSendProperties object made of three flags,
        /// and a separate UInt16 send property value.
        /// </summary>
        ICanMpSendProperties GetSendProperties(byte callerId = 0);
        void SetSendProperties(ICanMpSendProperties sendProperties, byte callerId = 0);
        UInt16 GetSendPropertyValue(byte callerId = 0);
        void SetSendPropertyValue(UInt16 value, byte callerId = 0);
        UInt16 GetDataLengthCode(byte callerId = 0);
        void SetDataLengthCode(UInt16 dataLenghtCode, byte callerId = 0);
        /// <summary>
        /// The signal layout members take a CanMpSignalNumber to choose the signal. They describe
        /// its byte order, start bit, data type, scale factor and id.
        /// </summary>
        ByteOrder GetSignalByteOrder(CanMpSignalNumber signalNumber, byte callerId = 0);
        void SetSignalByteOrder(CanMpSignalNumber signalNumber, ByteOrder byteOrder, byte callerId = 0);
        CanMpStartBitPosition GetSignalStartBit(CanMpSignalNumber signalNumber, byte callerId = 0);
        void SetSignalStartBit(CanMpSignalNumber signalNumber, CanMpStartBitPosition startBit, byte callerId = 0);
        CanMpSignalDataType GetSignalDataType(CanMpSignalNumber signalNumber, byte callerId = 0);
        void SetSignalDataType(CanMpSignalNumber signalNumber, CanMpSignalDataType dataType, byte callerId = 0);
        CanMpSignalScaleFactor GetSignalScaleFactor(CanMpSignalNumber signalNumber, byte callerId = 0);
        void SetSignalScaleFactor(CanMpSignalNumber signalNumber, CanMpSignalScaleFactor scaleFactor, byte callerId = 0);
        UInt16 GetSignalId(CanMpSignalNumber signalNumber, byte callerId = 0);
        void SetSignalId(CanMpSignalNumber signalNumber, UInt16 value, byte callerId = 0);
        Version GetInterfaceVersion(byte callerId = 0);
        UInt16 GetWatchdogTimeout(byte callerId = 0);
        void SetWatchdogTimeout(UInt16 timeout, byte callerId = 0);
        CanMpRequestReturnCode GetRequestReturnCode(byte callerId = 0);
        /// <summary>
        /// The total, transmit and receive message limits are reported separately, each as a
        /// UInt16, so none can exceed 65535.
        /// </summary>
        UInt16 GetMaximumNumberOfMessages(byte callerId = 0);
        UInt16 GetMaximumNumberOfTransmitMessages(byte callerId = 0);
        UInt16 GetMaximumNumberOfReceiveMessages(byte callerId = 0);
        UInt16 GetWatchdogRemainingTime(byte callerId = 0);
    }
}
