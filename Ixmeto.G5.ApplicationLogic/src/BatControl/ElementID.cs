using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

namespace Ixmeto.G5.ApplicationLogic.BatControl
{
    /// <summary>
    /// Implements the <see cref="IElementID">IElementID</see> instance.
    /// </summary>
    internal class ElementID : IElementID
    {
        /// <inheritdoc />
        public short ApplicationID { get; set; }

        /// <inheritdoc />
        public string ApplicationTreeLocationID { get; set; }

        /// <inheritdoc />
        public short FirmwareID { get; set; }

        /// <inheritdoc />
        public string FirmwareTreeLocationID { get; set; }
    }
}
