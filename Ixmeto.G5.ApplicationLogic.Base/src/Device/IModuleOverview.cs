namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Adds the module count to the general composition overview.
    /// </summary>
    public interface IModuleOverview : ICompositionOverview
    {       
        /*
         * Get the total number of detected modules(slave devices)
         */
        ushort GetNumberDetectedComponents(byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
