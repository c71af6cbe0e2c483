namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// The processor cores of a board whose firmware versions are read.
    /// </summary>
    public enum ProcessorCoreUnitType : byte
    {
        /// <summary>The controller core (DSP) of the controller board.</summary>
        Controller = 0,
    }
}
