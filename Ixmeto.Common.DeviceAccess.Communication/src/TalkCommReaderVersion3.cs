namespace Ixmeto.Common.DeviceAccess.Communication;

using System;

/// <summary>
/// Reads one reply frame of talk version 48 in wire order: sync byte, size (2 bytes LE), checksum,
/// device id, board id, talk ID, then size-3 data bytes (layout: see ProtocolSwitch). The first
/// data byte carries the device's result code.
/// </summary>
public class TalkCommReaderVersion3
{
    private const int TargetIdSize = 2;

    public TalkCommReaderVersion3(TalkComm talkComm, ProtocolSwitch protocolSwitch)
    {
        TalkComm = talkComm;
        ProtocolSwitch = protocolSwitch;
    }

    private TalkComm TalkComm { get; }
    private ProtocolSwitch ProtocolSwitch { get; }

    internal DeviceResultCode Read(
        byte requestFrameTalkId,
        ref TalkFrame responseTalkFrame,
        ref string itemDetails,
        out string errorString)
    {
        errorString = string.Empty;
        if (!ReadByte(out byte syncByte))
        {
            errorString = "Talk Communication could not read sync frame." + Environment.NewLine + itemDetails;
            return DeviceResultCode.Rs232TalkErrRs232;
        }

        if (syncByte != ProtocolSwitch.TalkSyncWord)
        {
            errorString =
                $"Talk Communication had error in sync frame. SyncByte did not match. Transmitted: 0x{ProtocolSwitch.TalkSyncWord:X2} | Received 0x{syncByte:X2}.{Environment.NewLine}{itemDetails}";
            return DeviceResultCode.Rs232TalkErrSync;
        }

        if (!ReadByte(out byte sizeLow) || !ReadByte(out byte sizeHigh) || !ReadByte(out byte checkSum) ||
            !ReadByte(out byte deviceId) || !ReadByte(out byte boardId) || !ReadByte(out byte talkId))
        {
            errorString = "Talk Communication could not read the frame header from stream." + Environment.NewLine + itemDetails;
            return DeviceResultCode.Rs232TalkErrRs232;
        }

        responseTalkFrame.DeleteTalkData();
        responseTalkFrame.TalkId = 0;
        if (talkId != requestFrameTalkId)
        {
            errorString = $"Talk Communication had TalkID Error.{Environment.NewLine}ReceivedId: {talkId} {itemDetails}";
            return DeviceResultCode.Rs232TalkErrTalkId;
        }

        // The size counts the target id and the talk ID. As in version 2, a login reply without
        // result byte is rejected.
        int dataSize = (sizeLow | (sizeHigh << 8)) - TargetIdSize - 1;
        if ((talkId == 1) && (dataSize < 1))
        {
            return DeviceResultCode.Rs232TalkErrFrameSize;
        }

        responseTalkFrame.TalkId = talkId;
        for (int i = 0; i < dataSize; i++)
        {
            if (!ReadByte(out byte data))
            {
                errorString = "DoTalkCommunication could not read data part from stream." + itemDetails;
                return DeviceResultCode.Rs232TalkErrRs232;
            }

            responseTalkFrame.SetTalkDataAt(i, data);
        }

        if (checkSum != (byte)(responseTalkFrame.Checksum + deviceId + boardId))
        {
            errorString = "Talk Communication had Checksum Error." + Environment.NewLine + itemDetails;
            return DeviceResultCode.Rs232TalkErrChecksum;
        }

        return (DeviceResultCode)responseTalkFrame.GetTalkDataByteAt(0);
    }

    private bool ReadByte(out byte readByte)
    {
        return TalkComm.ReadByte(out readByte);
    }
}
