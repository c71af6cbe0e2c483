using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;

//! Ixmeto application namespace
namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Determines the way, one of the device's reference values can be modulated
    /// </summary>
    public enum ReferenceValueMultiplexerMode
    {
        /// <summary>
        /// Reference value multiplexer mode manual.
        /// </summary>
        Manual,

        /// <summary>
        /// Reference value multiplexer mode talk interface.
        /// </summary>
        TalkInterface,

        /// <summary>
        /// Reference value multiplexer mode analog/digital interface.
        /// </summary>
        AnalogDigitalInterface
    }

    /// <summary>
    /// The reference value modulation/multiplexer source.
    /// </summary>
    public enum ReferenceValueModulationSource
    {
        /// <summary>
        /// Reference value modulation/multiplexer source none.
        /// </summary>
        None,

        /// <summary>
        /// Reference value modulation/multiplexer source analog interface.
        /// </summary>
        AnalogInterface
    }
}
