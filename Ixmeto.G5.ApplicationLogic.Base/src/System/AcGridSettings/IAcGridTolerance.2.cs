namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// AC grid tolerance.
    /// </summary>
    public interface IAcGridTolerance<TStandard>
    {
        /// <summary>
        /// Gets the nominal value.
        /// </summary>
        float NominalValue { get; }

        /// <summary>
        /// Gets the tolerance standard.
        /// </summary>
        TStandard Standard { get; }

        /// <summary>
        /// Gets the limit 1.
        /// </summary>
        IAcGridToleranceLimits Limit1 { get; }

        /// <summary>
        /// Gets the limit 2
        /// </summary>
        IAcGridToleranceLimits Limit2 { get; }
    }
}
