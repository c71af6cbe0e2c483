using Ixmeto.Common.Utilities.Generics;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// A permitted value range together with a default value. The default is expected to lie inside
    /// the range.
    /// </summary>
    public interface ILimit
    {
        /// <summary>
        /// Gets the range.
        /// </summary>
        IRange<float> Range { get; }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        float DefaultValue { get; }
    }
}
