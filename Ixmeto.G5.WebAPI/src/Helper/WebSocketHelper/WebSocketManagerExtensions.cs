/*
 * Provides startup extension methods for WebSocket endpoints. The eleven MapWebSocketManager
 * overloads differ only in the propagator interface they accept, and each body is the same: it
 * branches the request pipeline at the given path and runs WebSocketManagerMiddleware there, with
 * the handler passed as an extra constructor argument. AddWebSocketManager registers
 * WebSocketConnectionManager with dependency injection. Each method returns the builder or service
 * collection it was given, so calls can be chained in startup code. Adding a new propagator type
 * means adding another overload with the same body.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Middlewares;

namespace Ixmeto.G5.WebAPI.Helper.WebSocketHelper
{
    public static class WebSocketManagerExtensions
    {
        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, IControlValuePropagator handler)
        {
            // Map sends only requests whose path starts with this prefix into the branch and moves
            // the matched segment from Path to PathBase. Such requests do not rejoin the main
            // pipeline. UseMiddleware builds the middleware once for the branch, matching handler
            // to a constructor parameter by its runtime type and filling any other parameters from
            // dependency injection.
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }
        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, ISettingsValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, IConfigRefValueSettingsPropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, IConfigLoadProtectErrorsValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, IConfigLoadProtectWarningsValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, IConfigSensingValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        /// <summary>
        /// The overload is chosen by the argument's compile-time type. An object typed as a class
        /// that implements two of these interfaces gives an ambiguous call unless it is cast to one
        /// of them.
        /// </summary>
        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, ISystemValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                             PathString path, IFuncGenValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }
        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, IMaintenanceValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                              PathString path, ISasValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IApplicationBuilder MapWebSocketManager(this IApplicationBuilder app,
                                     PathString path, IBatteryControlValuePropagator handler)
        {
            return app.Map(path, (_app) => _app.UseMiddleware<WebSocketManagerMiddleware>(handler));
        }

        public static IServiceCollection AddWebSocketManager(this IServiceCollection services)
        {
            // Transient means each resolution creates a new WebSocketConnectionManager, so two
            // consumers that resolve it separately do not share one instance.
            services.AddTransient<WebSocketConnectionManager>();

            return services;
        }
    }
}
