using Ixmeto.Common.Utilities.Generics;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Definition of a limit via a float range and a default value
    /// </summary>
    public class Limit : ILimit
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="range">The range of values for this limit.</param>
        /// <param name="defaultValue">The default value for this limit. \a defaultValue should not be outside of \a range!</param>
        public Limit(IRange<float> range, float defaultValue)
        {
            // The default value is not checked against the range here.
            Range = range;
            DefaultValue = defaultValue;
        }

        public IRange<float> Range { get; }

        public float DefaultValue { get; }
    }
}
