namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Bits of the details of a digital function.
    /// </summary>
    [Flags]
    public enum EFunctionDetails : ushort
    {
        None = 0,
        CanBeRead = 1,
        CanBeWritten = 2
    }
}
