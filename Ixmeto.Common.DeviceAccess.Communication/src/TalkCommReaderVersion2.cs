/*
 * Reads one talk response frame byte by byte through TalkComm and checks it against the request.
 * The expected layout is the sync byte from ProtocolSwitch, a frame size, a checksum, the talk ID,
 * then frame size minus one data bytes, which are stored into the caller's TalkFrame. When the
 * checksum matches, the first data byte becomes the returned DeviceResultCode. A failed read, sync
 * mismatch, ID mismatch or bad checksum instead yields a local error code and a message ending in
 * the caller's item details.
 */
namespace Ixmeto.Common.DeviceAccess.Communication;

using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using System;

public class TalkCommReaderVersion2
{
    public TalkCommReaderVersion2(TalkComm talkComm, ProtocolSwitch protocolSwitch)
    {
        this.TalkComm = talkComm;
        this.ProtocolSwitch = protocolSwitch;
    }

    private TalkComm TalkComm { get; }
    private ProtocolSwitch ProtocolSwitch { get; }

    /// <summary>
    /// Example: sync, 3, 0x2F, 5, 0x00, 0x2A with request ID 5 reads two data bytes. The checksum 5
    /// + 0x00 + 0x2A = 0x2F matches, so data byte 0 (value 0) is returned as Rs232TalkSuccess. A
    /// positive result is a device status taken from the reply, not a local fault.
    /// </summary>
    internal DeviceResultCode Read(
        byte requestFrameTalkId, 
        ref TalkFrame responseTalkFrame, 
        ref string itemDetails, 
        out string errorString)
    {
        errorString = string.Empty;
        DeviceResultCode result; 
        if (this.ReadByte(out byte tmpByte))
        {
            if (tmpByte == this.ProtocolSwitch.TalkSyncWord)
            {
                if (this.ReadByte(out byte frameSize))
                {
                    if (this.ReadByte(out byte checkSum))
                    {
                        // Cleared only after the header is read, so a sync or header failure
                        // leaves the caller's previous frame intact. From here on, a failure
                        // leaves the frame empty or partly filled.
                        responseTalkFrame.DeleteTalkData();
                        responseTalkFrame.TalkId = 0;
                        if (this.ReadByte(out byte talkId))
                        {
                            if (talkId == requestFrameTalkId)
                            {
                                // A talk ID 1 frame needs at least one data byte; this returns
                                // before any data is read and without an error message.
                                if ((talkId == 1) && (frameSize < 2))
                                {
                                    return DeviceResultCode.Rs232TalkErrFrameSize;
                                }

                                responseTalkFrame.TalkId = talkId;
                                // frameSize counts the talk ID byte. With frameSize 0 or 1 no data
                                // is read, and GetTalkDataByteAt(0) then gives 0, which is success
                                // if the checksum equals the ID.
                                for (int i = 0; i < (frameSize - 1); i++)
                                {
                                    if (this.ReadByte(out byte data))
                                    {
                                        // The data was cleared above, so each byte is appended at
                                        // position i.
                                        responseTalkFrame.SetTalkDataAt(i, data);
                                    }
                                    else
                                    {
                                        result = DeviceResultCode.Rs232TalkErrRs232;
                                        errorString =
                                            "DoTalkCommunication could not read data part from stream." +
                                            itemDetails;

                                        return result;
                                    }
                                }

                                if (checkSum == responseTalkFrame.Checksum)
                                {
                                    result = (DeviceResultCode)responseTalkFrame.GetTalkDataByteAt(0);
                                }
                                else
                                {
                                    result = DeviceResultCode.Rs232TalkErrChecksum;
                                    errorString = "Talk Communication had Checksum Error." + Environment.NewLine + itemDetails;
                                }
                            }
                            else
                            {
                                result = DeviceResultCode.Rs232TalkErrTalkId;
                                errorString =
                                    $"Talk Communication had TalkID Error.{Environment.NewLine}" +
                                    $"ReceivedId: {talkId} {itemDetails}";
                            }
                        }
                        else
                        {
                            result = DeviceResultCode.Rs232TalkErrRs232;
                            errorString = "Talk Communication could not read Talk ID from stream." + Environment.NewLine + itemDetails;
                        }
                    }
                    else
                    {
                        result = DeviceResultCode.Rs232TalkErrRs232;
                        errorString = "Talk Communication could not read the checksum from stream." + Environment.NewLine + itemDetails;
                    }
                }
                else
                {
                    result = DeviceResultCode.Rs232TalkErrRs232;
                    errorString = "Talk Communication could not read the frame size from stream." + Environment.NewLine + itemDetails;
                }
            }
            else
            {
                result = DeviceResultCode.Rs232TalkErrSync;
                var syncByte= this.ProtocolSwitch.TalkSyncWord;
                errorString =
                    $"Talk Communication had error in sync frame. SyncByte did not match. Transmitted: 0x{syncByte:X2} | Received 0x{tmpByte:X2}.{Environment.NewLine}{itemDetails}";
            }
        }
        else
        {
            result = DeviceResultCode.Rs232TalkErrRs232;
            errorString = "Talk Communication could not read sync frame." + Environment.NewLine + itemDetails;
        }

        return result;
    }

    private bool ReadByte(out byte readByte)
    {
        return this.TalkComm.ReadByte(out readByte);
    }
}
