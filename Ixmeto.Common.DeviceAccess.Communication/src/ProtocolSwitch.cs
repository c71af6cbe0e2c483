// Talk frames on the wire, per talk version (request and reply have the same layout):
//
//   0x20 (32): [0xA5][SIZE][CHK][ID][d0 .. dn-1]                      SIZE = 1 + n (one byte, <= 255)
//   0x30 (48): [0xA6][SIZE lo][SIZE hi][CHK][DEV][BOARD][ID][d0 .. dn-1]  SIZE = 3 + n (two bytes, LE)
//
//   SIZE counts the bytes after CHK; CHK = sum of those bytes & 0xFF.
//   DEV/BOARD = target id (device id, board id; 0/0 = the connected device itself); the reply
//   echoes them and ID. A reply's d0 is the result code (0 = OK), the rest its data.
//   Parameter requests start with index LE and subindex: d0 = index lo, d1 = index hi, d2 = subindex.
namespace Ixmeto.Common.DeviceAccess.Communication
{
    using System;
    using System.Collections.Generic;
    using Ixmeto.Common.DeviceAccess.ExtendedProtocol;

    /// <summary>
    /// Builds request frames and buffers and reads reply frames for one talk version. Versions
    /// below 48 use the 0x20 layout, 48 and above the 0x30 layout with target id.
    /// </summary>
    public class ProtocolSwitch
    {
        private const byte TalkVersionTargetId = 48;
        private const byte SyncVersion2 = 0xA5;
        private const byte SyncVersion3 = 0xA6;
        private const ushort MaximumFrameSizeVersion2 = 255;
        private const ushort MaximumFrameSizeVersion3 = 0x0FFF;

        private readonly TalkCommReaderVersion2 _readerVersion2;
        private readonly TalkCommReaderVersion3 _readerVersion3;

        public ProtocolSwitch(TalkComm talkComm) : this(talkComm, (byte)32)
        {
        }

        public ProtocolSwitch(TalkComm talkComm, byte talkVersion) : this(talkComm, talkVersion, null)
        {
        }

        /// <summary>
        /// With login data, the frame size is the device's (TalkSize + 256 * TalkSizeHigh), at most
        /// the version's maximum; without, or if the device reports 0, the version's maximum.
        /// </summary>
        public ProtocolSwitch(TalkComm talkComm, byte talkVersion, TalkLoginData loginData)
        {
            TalkVersion = talkVersion;
            var maximum = GetMaximumTalkFrameSize(talkVersion);
            TalkFrameSize = maximum;
            if (loginData != null)
            {
                var deviceSize = loginData.TalkSize + (loginData.TalkSizeHigh == 0xFF ? 0 : loginData.TalkSizeHigh << 8);
                if (deviceSize > 0)
                {
                    TalkFrameSize = (ushort)Math.Min(deviceSize, maximum);
                }
            }

            if (HasTargetId)
            {
                _readerVersion3 = new TalkCommReaderVersion3(talkComm, this);
            }
            else
            {
                _readerVersion2 = new TalkCommReaderVersion2(talkComm, this);
            }
        }

        public byte TalkVersion { get; }

        /// <summary>
        /// Largest talk frame (ID and data bytes) of this version.
        /// </summary>
        public ushort TalkFrameSize { get; }

        public byte TalkSyncWord => HasTargetId ? SyncVersion3 : SyncVersion2;

        internal bool HasTargetId => TalkVersion >= TalkVersionTargetId;

        public static ushort GetMaximumTalkFrameSize(byte talkVersion)
        {
            return talkVersion >= TalkVersionTargetId ? MaximumFrameSizeVersion3 : MaximumFrameSizeVersion2;
        }

        internal TalkFrame GetRequestTalkFrame(TalkId talkId)
        {
            return new TalkFrame(TalkFrameSize) { TalkId = (byte)talkId };
        }

        internal TalkFrame GetRequestTalkFrame(TalkId talkId, IRequestData requestData)
        {
            var frame = GetRequestTalkFrame(talkId);
            frame.SetTalkDataAt(0, (byte)(requestData.Index & 0xFF));
            frame.SetTalkDataAt(1, (byte)(requestData.Index >> 8));
            frame.SetTalkDataAt(2, requestData.SubIndex);
            return frame;
        }

        internal TalkFrame GetResponseTalkFrame(TalkId talkId)
        {
            return new TalkFrame(TalkFrameSize) { TalkId = (byte)talkId };
        }

        /// <summary>
        /// Addressed to the connected device itself (local target id).
        /// </summary>
        internal List<byte> GetRequestBuffer(TalkFrame frame)
        {
            return GetRequestBuffer(new TargetId(), frame);
        }

        /// <summary>
        /// The 0x20 layout has no target id, so targetId is only used from version 48 on.
        /// </summary>
        internal List<byte> GetRequestBuffer(ITargetId targetId, TalkFrame frame)
        {
            var buffer = new List<byte>(frame.FrameSize + 6) { TalkSyncWord };
            if (HasTargetId)
            {
                var size = frame.FrameSize + 2;
                buffer.Add((byte)(size & 0xFF));
                buffer.Add((byte)(size >> 8));
                buffer.Add((byte)(frame.Checksum + targetId.DeviceId + targetId.SubBoardId));
                buffer.Add(targetId.DeviceId);
                buffer.Add(targetId.SubBoardId);
            }
            else
            {
                buffer.Add((byte)frame.FrameSize);
                buffer.Add(frame.Checksum);
            }

            buffer.Add(frame.TalkId);
            buffer.AddRange(frame.TalkData);
            return buffer;
        }

        internal DeviceResultCode Read(byte requestFrameTalkId, ref TalkFrame responseTalkFrame, ref string itemDetails, out string errorString)
        {
            return HasTargetId
                ? _readerVersion3.Read(requestFrameTalkId, ref responseTalkFrame, ref itemDetails, out errorString)
                : _readerVersion2.Read(requestFrameTalkId, ref responseTalkFrame, ref itemDetails, out errorString);
        }
    }
}
