/*
 * Holds one talk frame as a talk ID plus a growable list of data bytes. From these it derives the
 * wire size, the checksum and little-endian fields at the start of the data. Reads past the end
 * return 0 instead of throwing.
 */
namespace Ixmeto.Common.DeviceAccess.Communication;

using System.Collections.Generic;

internal class TalkFrame
{
    private readonly List<byte> _talkData;

    internal List<byte> TalkData => _talkData;

    internal byte TalkId { get; set; }


    public TalkFrame(int frameSize)
    {
        _talkData = new List<byte>(frameSize);
        this.TalkId = 0;
    }

    internal byte GetTalkDataByteAt(int index)
    {
        if (index < _talkData.Count)
        {
            return _talkData[index];
        }
        else
        {
            return 0;
        }
    }

    internal short GetTalkDataInt16At(int index)
    {
        // Little-endian: bytes 0x34, 0x12 give 0x1234, and 0xFF, 0xFF give -1 after the cast to
        // short.
        return (short)(this.GetTalkDataByteAt(index) + (this.GetTalkDataByteAt(index + 1) << 8));
    }

    internal void SetTalkDataAt(int index, byte data)
    {
        if (index < _talkData.Count)
        {
            _talkData[index] = data;
        }
        else
        {
            // Pads any gap with zeros: with 2 bytes stored, index 5 adds zeros at 2, 3 and 4, then
            // the byte at 5.
            int fehlendeWerte = index - _talkData.Count;
            for (int i = 0; i < fehlendeWerte; i++)
            {
                _talkData.Add(0);
            }

            _talkData.Add(data);
        }
    }

    /// <summary>
    /// Includes the talk ID byte, matching the size byte the reader consumes.
    /// </summary>
    internal int FrameSize => _talkData.Count + 1;

    internal int DataSize => _talkData.Count;

    internal byte Checksum
    {
        get
        {
            // Byte addition wraps modulo 256 in the default unchecked context, so ID 0xF0 plus
            // data 0x20 gives 0x10.
            byte calculatedChecksum = this.TalkId;
            for (int i = 0; i < this.DataSize; i++)
            {
                calculatedChecksum += this.GetTalkDataByteAt(i);
            }
            return calculatedChecksum;
        }
    }

    internal ushort Index
    {
        get
        {
            if (_talkData != null && _talkData.Count >= 2)
            {
                return (ushort)(this.GetTalkDataByteAt(0) | (this.GetTalkDataByteAt(1) << 8));
            }

            return 0;
        }
    }

    internal byte SubIndex
    {
        get
        {
            if (_talkData != null && _talkData.Count >= 2)
            {
                return this.GetTalkDataByteAt(2);
            }
            return 0;
        }
    }

    internal uint Address
    {
        get
        {
            if (_talkData != null && _talkData.Count >= 4)
            {
                // Bytes 0x78, 0x56, 0x34, 0x12 give 0x12345678.
                return (uint)(this.GetTalkDataByteAt(0) | (this.GetTalkDataByteAt(1) << 8) | (this.GetTalkDataByteAt(2) << 16) | (this.GetTalkDataByteAt(3) << 24));
            }
            return 0;
        }
    }

    internal void DeleteTalkData()
    {
        _talkData.Clear();
    }
}
