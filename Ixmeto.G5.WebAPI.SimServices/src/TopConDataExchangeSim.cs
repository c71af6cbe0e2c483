/*
 * Simulates typed reads and writes of device objects with one stored value per data type; the
 * device, board, group and object index arguments are ignored, so every address of a type shares
 * one value. A write replaces it, later reads of that type from any address return it, and all
 * calls report success.
 */
using System;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.SimServices;

public class TopConDataExchangeSim : ITopConDataExchange
{
    private short Int16Value { get; set; }
    private ushort UInt16Value { get; set; }
    private int Int32Value { get; set; }
    private uint UInt32Value { get; set; }
    private float SingleValue { get; set; }

    /// <summary>
    /// Fixed seed, so the startup values are the same on each run with the same runtime.
    /// </summary>
    private readonly Random _numGen = new(5);

    /// <summary>
    /// Integer values start between 0 and 1999 and the float between 0 and 1, drawn in this order
    /// from the seeded sequence.
    /// </summary>
    public TopConDataExchangeSim()
    {
        Int16Value = (short)_numGen.Next(2000);
        UInt16Value = (ushort)_numGen.Next(2000);
        Int32Value = _numGen.Next(2000);
        UInt32Value = (uint)_numGen.Next(2000);
        SingleValue = (float)_numGen.NextDouble();
    }

    public (bool, short) ReadInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
    {
        return (true, Int16Value);
    }

    public bool WriteInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, short value)
    {
        Int16Value = value;
        return true;
    }

    public (bool, ushort) ReadUInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
    {
        return (true, UInt16Value);
    }

    public bool WriteUInt16Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, ushort value)
    {
        UInt16Value = value;
        return true;
    }

    public (bool, uint) ReadUInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
    {
        return (true, UInt32Value);
    }

    public bool WriteUInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, uint value)
    {
        UInt32Value = value;
        return true;
    }

    public (bool, int) ReadInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
    {
        return (true, Int32Value);
    }

    public bool WriteInt32Value(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, int value)
    {
        Int32Value = value;
        return true;
    }

    public (bool, float) ReadSingleValue(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex)
    {
        return (true, SingleValue);
    }

    public bool WriteSingleValue(ushort deviceId, ushort boardId, uint objectGroupIndex, uint objectIndex, float value)
    {
        SingleValue = value;
        return true;
    }
}
