namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// This interface provides the integrator value in a lowm medium and high frequency band
    /// </summary>
    public interface IIntegratorValue
    {
        /// <summary>
        /// Get low integrator value
        /// </summary>
        int Low { get; }

        /// <summary>
        /// Get medium integrator value
        /// </summary> 
        int Mid { get; }

        /// <summary>
        /// Get high integrator value
        /// </summary>
        int High { get; }
    }
}
