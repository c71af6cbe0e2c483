/*
 * Installs ASP.NET Core's exception-handler branch. An unhandled exception in the pipeline becomes
 * a JSON 500 response: the full error goes to the given logger, and the client gets only a fixed
 * message.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Ixmeto.G5.WebAPI.Helper;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.WebAPI.Middlewares
{
    public static class ExceptionMiddlewareExtensions
    {
        public static void ConfigureExceptionHandler(this IApplicationBuilder app, ILogging logger)
        {
            app.UseExceptionHandler(appError =>
            {
                appError.Run(async context =>
                {
                    // Status and content type are set before the feature check, so a request with
                    // no exception feature still gets a 500, with an empty body.
                    context.Response.StatusCode = StatusCodes.Status500InternalServerError;
                    context.Response.ContentType = "application/json";

                    var contextFeature = context.Features.Get<IExceptionHandlerFeature>();
                    if (contextFeature != null)
                    {
                        var errorMessage = $"API path {context.Request.Path} returned: {contextFeature.Error}";
                        logger.LogError(errorMessage);

                        // The client body is, for example, {"StatusCode":500,"Message":"Internal
                        // Server Error."}. The exception text never reaches the client.
                        await context.Response.WriteAsync(new ErrorDetails()
                        {
                            StatusCode = context.Response.StatusCode,
                            Message = "Internal Server Error."
                        }.ToString()).ConfigureAwait(false);
                    }
                });
            });
        }
    }
}
