/*
 * Pairs a lower and an upper IAcGridLimit in an immutable object whose constructor stores both as
 * given, without checks.
 */
namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    public interface IAcGridToleranceLimits
    {
        IAcGridLimit LowerLimit { get; }
        IAcGridLimit UpperLimit { get; }
    }

    public class AcGridToleranceLimits : IAcGridToleranceLimits
    {
        public AcGridToleranceLimits(IAcGridLimit lowerLimit, IAcGridLimit upperLimit)
        {
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
        }

        public IAcGridLimit LowerLimit { get; }

        public IAcGridLimit UpperLimit { get; }
    }
}
