namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// AC grid tolerance limits
    /// </summary>
    public interface IAcGridToleranceLimits 
    {
        /// <summary>
        /// Gets the lower limit.
        /// </summary>
        IAcGridLimit LowerLimit { get; }

        /// <summary>
        /// Gets the upper limit.
        /// </summary>
        IAcGridLimit UpperLimit { get; }
    }
}
