namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// The functions a device offers for its digital inputs or outputs, optionally with per-item support information.
    /// </summary>
    public interface IDigitalFunctions<T> where T : struct
    {
        IList<T> GetFunctions(byte callerId = 0);
        IList<T> GetFunctions(CancellationToken cancellationToken, byte callerId = 0);
        IList<IDeviceItemSupportInformation<T>> GetFunctionsWithSupportInformation(byte callerId = 0);
        IList<IDeviceItemSupportInformation<T>> GetFunctionsWithSupportInformation(CancellationToken cancellationToken, byte callerId = 0);
    }
}
