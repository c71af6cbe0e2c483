/*
 * Defines an immutable record of one tolerance configuration: a nominal value, a standard of enum
 * type TStandard and two lower/upper limit pairs.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    public interface IAcGridTolerance<TStandard>
    {
        float NominalValue { get; }
        TStandard Standard { get; }
        IAcGridToleranceLimits Limit1 { get; }
        IAcGridToleranceLimits Limit2 { get; }
    }

    public class AcGridTolerance<TStandard> : IAcGridTolerance<TStandard>
        where TStandard : struct, Enum
    {
        /// <summary>
        /// Stores the arguments as given, with no null or range checks; the get-only properties
        /// cannot change afterwards.
        /// </summary>
        public AcGridTolerance(float nominalValue, TStandard standard, IAcGridToleranceLimits limit1, IAcGridToleranceLimits limit2)
        {
            NominalValue = nominalValue;
            Standard = standard;
            Limit1 = limit1;
            Limit2 = limit2;
        }

        public float NominalValue { get; }

        public TStandard Standard { get; }

        public IAcGridToleranceLimits Limit1 { get; }

        public IAcGridToleranceLimits Limit2 { get; }
    }
}
