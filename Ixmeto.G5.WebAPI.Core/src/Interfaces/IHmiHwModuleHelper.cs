namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface IHmiHwModuleHelper
    {
        /// <summary>
        /// Retrieves Chip temperature in Celsius degrees.
        ///
        /// </summary>
        /// <returns>bool, float</returns>
        (bool successful, float temp) GetCpuTemperature();
        /// <summary>
        /// Triggers a call to Linux to sync its hw clock from a utc time value
        /// </summary>
        /// <param name="linuxTime">Linux time in UTC</param>
        /// <returns></returns>
        bool SetUtcTime(ulong linuxTime);

    }
}
