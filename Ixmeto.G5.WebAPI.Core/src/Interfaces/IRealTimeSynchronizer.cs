namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface IRealTimeSynchronizer
    {
        /// <summary>
        /// Method to trigger HMI internal clock synchronization to G5
        /// </summary>
        /// <returns>bool false in case of not connected, zero or negative time, set false</returns>
        bool SetG5TimeToHmi();
    }
}
