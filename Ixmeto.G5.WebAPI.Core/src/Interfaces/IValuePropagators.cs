namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    // One propagator per streamed area; each WebSocket handler implements its own, so a broker
    // sends only to the clients of its channel.
    public interface IControlValuePropagator : IValuePropagator { }
    public interface ISystemValuePropagator : IValuePropagator { }
    public interface IFuncGenValuePropagator : IValuePropagator { }
    public interface IMaintenanceValuePropagator : IValuePropagator { }
    public interface ISasValuePropagator : IValuePropagator { }
    public interface IBatteryControlValuePropagator : IValuePropagator { }
    public interface IDummyValuePropagator : IValuePropagator { }
}
