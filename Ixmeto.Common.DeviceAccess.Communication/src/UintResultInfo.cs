/*
 * Pairs a CommResultT with a uint value; both are set once in the constructor and are read-only
 * afterwards.
 */
namespace Ixmeto.Common.DeviceAccess.Communication;
/// <summary>
/// high level I/O command results
/// </summary>

public struct UintResultInfo
{
    public UintResultInfo(CommResultT result, uint unsignedValue)
    {
        this.Result = result;
        this.UnsignedValue = unsignedValue;
    }

    public CommResultT Result
    {
        get;
    }

    public uint UnsignedValue
    {
        get;
    }
}
