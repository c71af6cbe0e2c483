namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// Polled forms of IMultiUnitSystemConfiguration.
    /// </summary>
    public interface IMultiUnitSystemConfigurationMonitoring : IMultiUnitSystemConfigurationQueryMonitoringBase
    {
    }
}
