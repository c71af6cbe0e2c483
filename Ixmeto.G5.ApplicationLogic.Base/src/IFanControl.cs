
// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>The fan control interface.</summary>
    public partial interface IFanControl
    {
        /// <summary>Gets the temperature input all fans.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        float GetTemperatureInputAllFans(byte callerId = 0);
    }
}
