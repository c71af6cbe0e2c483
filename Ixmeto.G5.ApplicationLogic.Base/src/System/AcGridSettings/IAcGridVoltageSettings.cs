namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Interface for the voltage settings of the AC grid.
    /// </summary>
    public interface IAcGridVoltageSettings : IAcGridSettings<AcGridVoltageStandard>
    {
    }
}
