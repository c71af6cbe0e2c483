namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Provides access to the AC grid frequency presets of a device.
    /// </summary>
    public interface IAcGridFrequencyPresets : IAcGridPresets<AcGridFrequencyStandard>
    {
    }
}
