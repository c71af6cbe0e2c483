namespace Ixmeto.G5.WebAPI.Core.Interfaces.Propagator
{
    // Propagators of the settings and configuration areas, one per WebSocket channel.
    public interface ISettingsValuePropagator : IValuePropagator { }
    public interface IConfigRefValueSettingsPropagator : IValuePropagator { }
    public interface IConfigLoadProtectErrorsValuePropagator : IValuePropagator { }
    public interface IConfigLoadProtectWarningsValuePropagator : IValuePropagator { }
    public interface IConfigSensingValuePropagator : IValuePropagator { }
}
