/*
 * Bootstraps the ASP.NET Core host for the G5 web API. The constructor reads configuration, can
 * wait on a debug delay, sets up logging and trims oversized log files on LinuxArm.
 * ConfigureServices registers controllers, forwarded-header options, form limits, the OpenAPI
 * document and the application services, whose implementations depend on the simulation setting
 * and the detected platform. Configure builds the request pipeline and uses the built container to
 * connect to the TopCon device, restore certificate files, map websocket paths to their
 * propagators and start the periodic monitors. The runtime calls the constructor,
 * ConfigureServices and Configure in that order, so every service resolved in Configure must
 * already be registered by ConfigureDiServices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.HttpOverrides;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Ixmeto.Common;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Task;
using Ixmeto.Common.Utilities;
using Ixmeto.G5.IncidentResources;
using Ixmeto.G5.WebAPI.Core;
using Ixmeto.G5.WebAPI.Core.BrokerBase;
using Ixmeto.G5.WebAPI.Core.Helper;
using Ixmeto.G5.WebAPI.Core.Interfaces;
using Ixmeto.G5.WebAPI.Core.Interfaces.Broker;
using Ixmeto.G5.WebAPI.Core.Interfaces.Propagator;
using Ixmeto.G5.WebAPI.Core.Maintenance;
using Ixmeto.G5.WebAPI.Helper;
using Ixmeto.G5.WebAPI.Helper.WebSocketHelper;
using Ixmeto.G5.WebAPI.LinuxArmHelper;
using Ixmeto.G5.WebAPI.Middlewares;
using Ixmeto.G5.WebAPI.SimServices;
using Ixmeto.G5.WebAPI.SimServices.Brokers;
using Ixmeto.G5.WebAPI.TopConDeviceServices;
using Ixmeto.G5.WebAPI.TopConDeviceServices.Brokers;
using Ixmeto.G5.WebAPI.WebSocketHandlers;
using Ixmeto.G5.WebAPI.WindowsDesktopHelper;
using NSwag.AspNetCore;

namespace Ixmeto.G5.WebAPI
{
    /// <summary>
    /// Instance members depend on the constructor having run: WebApiSettings and Configuration are
    /// only set there, and every later method reads one or both of them.
    /// </summary>
    public class Startup
    {
        /// <summary>
        /// Static; this file assigns it only in ConfigureLogger, and only when the logging
        /// configuration file exists, so otherwise it keeps its default null.
        /// </summary>
        internal static ILoggingConfiguration LoggingConfiguration;

        /// <summary>
        /// Created by the field initializer, which runs before the constructor body, so
        /// ConfigureLogger and the sanitize methods can already log through it.
        /// </summary>
        internal readonly ILogging Log = new LoggingProvider().GetLogger("GeneralInformation");
        /// <summary>
        /// Built once in the constructor and registered as an existing instance in
        /// ConfigureDiServices, so the container hands out this same object to every consumer.
        /// </summary>
        private IWebApiSettings WebApiSettings { get; }    // Make available as a readonly property
        private IConfiguration Configuration { get; }       // Make available as a readonly property
        /// <summary>
        /// Used by PostProcessSwaggerDocument when the request Host carries no explicit port.
        /// </summary>
        private const int HttpDefaultPort = 80;
        private const int HttpsDefaultPort = 443;
        /// <summary>
        /// Configuration key read by DebugDelay; its integer value is a wait in seconds.
        /// </summary>
        private const string DebugDelayName = "DebugDelayS";



        /// <summary>
        /// Subscribed at the end of the constructor to AppDomain.UnhandledException. It only writes
        /// the message and the IsTerminating flag to the console and does not keep the process
        /// alive.
        /// </summary>
        private static void UnhandledExceptionHandlerWebAPI(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
            // The timestamp is the local time converted to UTC.
            Console.WriteLine($"{DateTime.Now.ToUniversalTime()} :UnhandledExceptionHandlerWebAPI caught : {e.Message}");
            Console.WriteLine("Runtime terminating: {0}", args.IsTerminating);
        }

        /// <summary>
        /// The constructor. Config of this class goes here.
        /// </summary>
        /// <param name="configuration"></param>
        public Startup(IConfiguration configuration)
        {
            // Must be assigned first, because DebugDelay reads Configuration.
            Configuration = configuration;
            // Blocks the constructor, and with it the whole host startup, for the configured
            // number of seconds before anything else is set up.
            DebugDelay();
            WebApiSettings = new HmiWebApiSettings(configuration);
            // Exceptions inside are caught and written to the console, so startup continues
            // without the file-based logging configuration.
            ConfigureLogger();
            // Both sanitize steps act only on LinuxArm and catch their own exceptions, so a failed
            // cleanup does not stop startup.
            SanitizeConsoleLogFiles();
            SanitizeNginxLogFiles();

            string assemblyVersion = DeviceInfoBrokerBase.GetWebApiAssemblyVersion();

            Log.LogError("## G5.WebAPI (" + assemblyVersion + ") starts ##");
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Registered last, so exceptions thrown by the earlier constructor steps are not
            // reported through this handler.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandlerWebAPI);
        }

        /// <summary>
        /// This method gets called by the runtime. Use this method to add services to the container.
        /// Use this method to configure the dependency injection container and the middlewares.
        /// It allows the registration of services into the dependency injection container prior to middleware configuration.
        /// When service is registered in ConfigureServices(), the service becomes available to dependency injection container
        /// for use in Configure.
        /// </summary>
        /// <param name="services"></param>
        public void ConfigureServices(IServiceCollection services)
        {
            // Controllers use Newtonsoft.Json for request and response serialization instead of
            // System.Text.Json.
            services.AddControllers().AddNewtonsoftJson();
            // These options are what the parameterless UseForwardedHeaders in Configure picks up;
            // with the framework defaults for known proxies, only forwarded headers sent from
            // loopback are applied.
            services.Configure<ForwardedHeadersOptions>(options =>
            {
                options.ForwardedHeaders = ForwardedHeaders.XForwardedFor | ForwardedHeaders.XForwardedProto;
            });
            // Registers the application services; Configure later resolves them from the built
            // provider, so anything it asks for must be added here.
            ConfigureDiServices(services);


            services.AddWebSocketManager();
            // Sets the limit for a single form value and for a multipart body to the same byte
            // count, replacing the smaller framework defaults for large uploads.
            services.Configure<FormOptions>(x =>
            {
                x.ValueLengthLimit = 419430400;
                x.MultipartBodyLengthLimit = 419430400; // In case of multipart
            });
            // Only registers the OpenAPI generator; the document is served and post-processed by
            // DoSwaggerConfiguration in Configure.
            AddSwaggerDoc(services);
        }

        /// <summary>
        ///  This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
        ///  A middleware is constructed with our RequestDelegate class, and the middleware is added to the app’s request pipeline using the Use method.
        ///  We chain multiple request delegates together with Use. The next parameter represents the next delegate in the pipeline. So the call the next() method
        ///  if the request “is good”.
        /// </summary>
        /// <param name="app"></param>
        /// <param name="env"></param>
        /// <param name="serviceProvider"></param>
        /// <param name="logger">a standard aspnet logger</param>
        public void Configure(IApplicationBuilder app, IWebHostEnvironment env, IServiceProvider serviceProvider, ILogger<Startup> logger)
        {
            // This is just a log which says: that the software starts now. Can be used to identify a restart or if the logging has been switched on.
            logger.LogError("startup begin");

            // Logs something at the highest file level
            Log.LogDebug("Startup Configure called.");

            // Setup the middleware for exception handling
            app.ConfigureExceptionHandler(Log);
            // Placed before swagger, routing and the endpoints, so the scheme and client address
            // that later middleware sees already reflect X-Forwarded-Proto and X-Forwarded-For.
            app.UseForwardedHeaders();
            // Runs synchronously during Configure and only does something on LinuxArm; any
            // exception it throws is not caught here.
            SetTouchParameter();

            // Runs before the certificate check and before the pipeline is complete, so a slow
            // connection attempt delays startup; resolving the services here creates those
            // singletons before any request arrives.
            ConnectToTopConDevice(serviceProvider);

            // Certificate handling and border cases
            EnsureDefaultCertificate(serviceProvider);

            // Added after the exception handler configured above, so in Development this page sits
            // nearer the endpoints in the pipeline.
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            ConfigureWebSocketEndpoints(app, serviceProvider);

            // Serves the OpenAPI JSON and the UI ahead of routing and authentication.
            DoSwaggerConfiguration(app);

            app.UseRouting();


            // Sits between UseRouting and UseEndpoints, the position the framework needs for
            // endpoint-aware middleware.
            app.UseAuthentication();

            // Setup all periodic tasks for the G5 backend
            StartNetworkMonitoring(serviceProvider);
            StartCpuTempMonitoring(serviceProvider);
            StartHmiSettingsAnnouncer(serviceProvider);

            // Controllers are mapped last; the monitors and the settings announcer have already
            // been started by the time the first request can be handled.
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
            });

            // This is just a log which says: that the startup is completed. 
            logger.LogError("================================== Startup finished =======================================");
        }

        /// <summary>
        /// UseWebSockets must come before the mappings because it handles the upgrade requests.
        /// Each of the nine paths is bound to the singleton propagator registered for its interface
        /// in ConfigureDiServices; GetService returns null for an interface that is not registered.
        /// </summary>
        private void ConfigureWebSocketEndpoints(IApplicationBuilder app, IServiceProvider serviceProvider)
        {
            app.UseWebSockets();
            app.MapWebSocketManager(PathString.FromUriComponent("/api/control/ws"), serviceProvider.GetService<IControlValuePropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/system/ws"), serviceProvider.GetService<ISystemValuePropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/funcgen/ws"), serviceProvider.GetService<IFuncGenValuePropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/maintenance/ws"), serviceProvider.GetService<IMaintenanceValuePropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/ConfigReferenceValueSettings/ws"), serviceProvider.GetService<IConfigRefValueSettingsPropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/ConfigLoadProtectErrors/ws"), serviceProvider.GetService<IConfigLoadProtectErrorsValuePropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/ConfigLoadProtectWarnings/ws"), serviceProvider.GetService<IConfigLoadProtectWarningsValuePropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/ConfigSensing/ws"), serviceProvider.GetService<IConfigSensingValuePropagator>());
            app.MapWebSocketManager(PathString.FromUriComponent("/api/Settings/ws"), serviceProvider.GetService<ISettingsValuePropagator>());
        }

        private void AddSwaggerDoc(IServiceCollection services)
        {
            // Open API / Swagger
            services.AddOpenApiDocument(settings =>
            {
                // The generated schema includes a description of each enum's value-to-name
                // mapping.
                settings.SchemaSettings.GenerateEnumMappingDescription = true;
            });
        }

        /// <summary>
        /// UseOpenApi serves the generated document and runs PostProcessSwaggerDocument for each
        /// request of it, so the Host it reports follows the caller.
        /// </summary>
        private void DoSwaggerConfiguration(IApplicationBuilder app)
        {
            app.UseOpenApi(config =>
            {
                config.PostProcess = PostProcessSwaggerDocument;
            });

            // Enable middleware to serve swagger-ui (HTML, JS, CSS, etc.), specifying the Swagger JSON endpoint.
            app.UseSwaggerUi(config =>
            {
                config.DocumentTitle = "G5 Web API";
                // Operations in the UI are sorted alphabetically.
                config.OperationsSorter = "alpha";
            });
        }

        /// <summary>
        /// Builds its own ForwardedHeadersOptions instead of using those configured in
        /// ConfigureServices. Clearing KnownNetworks and KnownProxies removes the framework's
        /// default loopback-only list, so forwarded headers are applied whatever address sends
        /// them.
        /// </summary>
        private void ConfigureReverseProxySettings(IApplicationBuilder app)
        {
            var forwardedHeadersOptions = new ForwardedHeadersOptions
            {
                ForwardedHeaders = ForwardedHeaders.XForwardedFor | ForwardedHeaders.XForwardedProto
            };

            forwardedHeadersOptions.KnownNetworks.Clear();
            forwardedHeadersOptions.KnownProxies.Clear();

            app.UseForwardedHeaders(forwardedHeadersOptions);
        }

        /// <summary>
        /// Fills in the document info on every request, then sets Host. The first X-Forwarded-Host
        /// value takes precedence; otherwise, only on LinuxArm, the request's own host and port are
        /// used; on other platforms Host is left as generated.
        /// </summary>
        private void PostProcessSwaggerDocument(NSwag.OpenApiDocument document, HttpRequest request)
        {
            var platform = EnvironmentHelper.GetRunningEnvironment();

            document.Info.Version = DeviceInfoBrokerBase.GetWebApiAssemblyVersion();
            document.Info.Title = "== G5 Web API ==";
            document.Info.Description = "Web API for the G5 device.";
            document.Info.License = new NSwag.OpenApiLicense { Name = "© 2025 Device Maker AG", Url = "https://www.devicemaker.example/" };
            document.Info.Contact = new NSwag.OpenApiContact
            {
                Name = "Device Maker Support",
                Email = "support@devicemaker.example",
                Url = "https://www.devicemaker.example"
            };
            if (request.Headers.ContainsKey("X-Forwarded-Host"))
            {
                // When the header carries several values, only the first is used.
                document.Host = request.Headers["X-Forwarded-Host"].First();
            }
            //Add hostname and port
            // to the swagger document so the file can be used in swagger editor
            // to generate client code which can interact with the api
            // this code can help debugging
            else if (platform == EnvironmentHelper.RunningEnv.LinuxArm)
            {
                // Example: an http request to g5:8080 gives g5:8080, an https request to g5 with
                // no port gives g5:443, and an http request to g5 with no port gives g5:80.
                string hostName = request.Host.Host;
                int port;
                // Ordinal comparison, so only the exact lowercase scheme string https selects the
                // HTTPS default port.
                if (string.Compare(request.Scheme, "https", StringComparison.Ordinal) == 0)
                {
                    port = !request.Host.Port.HasValue ? HttpsDefaultPort : request.Host.Port.Value;
                }
                else
                {
                    port = !request.Host.Port.HasValue ? HttpDefaultPort : request.Host.Port.Value;
                }
                string hostString = $"{hostName}:{port}";
                if (!string.IsNullOrEmpty(hostString))
                {
                    document.Host = hostString;
                }
            }
        }

        /// <summary>
        /// Propagators are singletons, so the websocket mapping and anything else resolving the
        /// same interface share one instance. The value brokers, connection manager, data exchange
        /// and settings announcer come as a Sim or a Dev set chosen by UseSimValues; the HMI
        /// network manager, maintenance worker, hardware helper and OS info depend on the platform.
        /// </summary>
        private void ConfigureDiServices(IServiceCollection services)
        {
            // non A12 services
            services.AddSingleton<IControlValuePropagator, ControlWsHandler>();
            services.AddSingleton<IConfigRefValueSettingsPropagator, ConfigRefValueSettingsWsHandler>();
            services.AddSingleton<IConfigLoadProtectErrorsValuePropagator, ConfigLoadProtectErrorsWsHandler>();
            services.AddSingleton<IConfigLoadProtectWarningsValuePropagator, ConfigLoadProtectWarningsWsHandler>();
            services.AddSingleton<IConfigSensingValuePropagator, ConfigSensingWsHandler>();
            services.AddSingleton<ISystemValuePropagator, SystemWsHandler>();
            services.AddSingleton<IFuncGenValuePropagator, FuncGenWsHandler>();
            services.AddSingleton<ISasValuePropagator, SasWsHandler>();
            services.AddSingleton<IBatteryControlValuePropagator, BatteryControlWsHandler>();
            services.AddSingleton<IMaintenanceValuePropagator, MaintenanceWsHandler>();
            services.AddSingleton<IDummyValuePropagator, DummyValuePropagator>();
            services.AddSingleton<ISettingsValuePropagator, SettingsWsHandler>();
            // Registers the existing settings object; the container neither constructs nor
            // replaces it.
            services.AddSingleton<IWebApiSettings>(WebApiSettings);
            services.AddSingleton<ICpuTempMonitoring, CpuTempMonitoring>();
            services.AddSingleton<IGlobalIncidentResources, GlobalIncidentResources>();
            services.AddSingleton<INetworkMonitoring, NetworkMonitoring>();
            services.AddSingleton<IPeriodicSettingsAnnouncer, PeriodicSettingsAnnouncer>();
            // The only transient registration here: each resolve creates a new
            // RealTimeSynchronizer.
            services.AddTransient<IRealTimeSynchronizer, RealTimeSynchronizer>();

            // The platform is detected once and drives both branch switches and the final switch.
            EnvironmentHelper.RunningEnv platform = EnvironmentHelper.GetRunningEnvironment();
            // select the measured value source (simulated or powerstage)
            if(WebApiSettings.UseSimValues)
            {
                services.AddSingleton<IControlValueBroker, ControlValueBrokerSim>();
                services.AddSingleton<ISystemValueBroker, SystemValueBrokerSim>();
                services.AddSingleton<IConfigRefValueSettingsBroker, ConfigRefValueSettingsBrokerSim>();
                services.AddSingleton<IConfigLoadProtectErrorsValueBroker, ConfigLoadProtectErrorsValueBrokerSim>();
                services.AddSingleton<IConfigLoadProtectWarningsValueBroker, ConfigLoadProtectWarningsValueBrokerSim>();
                services.AddSingleton<IConfigSensingValueBroker, ConfigSensingValueBrokerSim>();
                services.AddSingleton<IFuncGenValueBroker, FuncGenValueBrokerSim>();
                services.AddSingleton<ISasValueBroker, SasValueBrokerSim>();
                services.AddSingleton<IBatteryControlValueBroker, BatteryControlValueBrokerSim>();
                services.AddSingleton<IDeviceInfoValueBroker, DeviceInfoValueBrokerSim>();
                services.AddSingleton<ISettingsValueBroker, SettingsValueBrokerSim>();

                services.AddSingleton<ITargetConnectionManager, ConnectionManagerSim>();
                services.AddSingleton<ITopConDeviceNetworkManager, TopConDeviceNetworkManagerSim>();

                services.AddSingleton<ITopConDataExchange, TopConDataExchangeSim>();
                services.AddSingleton<IHmiSettingsAnnouncer, HmiSettingsAnnouncerSim>();

                // In the simulated set, every platform other than LinuxArm falls through to
                // HmiModuleNetworkManagerSim, including values not listed.
                switch (platform)
                {
                    case EnvironmentHelper.RunningEnv.LinuxArm:
                        services.AddSingleton<IHmiModuleNetworkManager, LinuxArmHmiModuleNetworkManager>();
                        break;
                    case EnvironmentHelper.RunningEnv.Unknown:
                    case EnvironmentHelper.RunningEnv.WindowsDesktopApplication:
                    default:
                        services.AddSingleton<IHmiModuleNetworkManager, HmiModuleNetworkManagerSim>();
                        break;
                }
            }
            else
            {
                services.AddSingleton<IControlValueBroker, ControlValueBrokerDev>();
                services.AddSingleton<ISystemValueBroker, SystemValueBrokerDev>();
                services.AddSingleton<IConfigRefValueSettingsBroker, ConfigRefValueSettingsBrokerDev>();
                services.AddSingleton<IConfigLoadProtectErrorsValueBroker, ConfigLoadProtectErrorsValueBrokerDev>();
                services.AddSingleton<IConfigLoadProtectWarningsValueBroker, ConfigLoadProtectWarningsValueBrokerDev>();
                services.AddSingleton<IConfigSensingValueBroker, ConfigSensingValueBrokerDev>();
                services.AddSingleton<IFuncGenValueBroker, FuncGenValueBrokerDev>();
                services.AddSingleton<ISasValueBroker, SasValueBrokerDev>();
                services.AddSingleton<IBatteryControlValueBroker, BatteryControlValueBrokerDev>();
                services.AddSingleton<IDeviceInfoValueBroker, DeviceInfoValueBrokerDev>();
                services.AddSingleton<ISettingsValueBroker, SettingsValueBrokerDev>();

                services.AddSingleton<ITargetConnectionManager, ConnectionManagerDev>();
                services.AddSingleton<ITopConDeviceNetworkManager, TopConDeviceNetworkManagerDev>();

                services.AddSingleton<ITopConDataExchange, TopConDataExchangeDev>();
                services.AddSingleton<IHmiSettingsAnnouncer, HmiSettingsAnnouncerDev>();

                // Here only the listed values register a network manager; for any other value
                // IHmiModuleNetworkManager stays unregistered and GetService returns null for it.
                switch (platform)
                {
                    case EnvironmentHelper.RunningEnv.LinuxArm:
                        services.AddSingleton<IHmiModuleNetworkManager, LinuxArmHmiModuleNetworkManager>();
                        break;
                    case EnvironmentHelper.RunningEnv.Windows:
                    case EnvironmentHelper.RunningEnv.Linux:
                    case EnvironmentHelper.RunningEnv.WindowsDesktopApplication:
                    case EnvironmentHelper.RunningEnv.Unknown:
                        services.AddSingleton<IHmiModuleNetworkManager, HmiModuleNetworkManagerSim>();
                        break;

                    default:
                        break;
                }
            }

            // Applies whatever UseSimValues is. LinuxArm gets the LinuxArm implementations;
            // Windows and WindowsDesktopApplication share one set, Linux and Unknown another; any
            // other value registers none of these three interfaces.
            switch (platform)
            {
                case EnvironmentHelper.RunningEnv.LinuxArm:
                    services.AddSingleton<IMaintenanceWorker, MaintenanceWorkerLinuxArm>();
                    services.AddSingleton<IHmiHwModuleHelper, LinuxArmHmiHwModuleHelper>();
                    services.AddSingleton<IOperatingSystemInfo, OperatingSystemInfoLinuxArm>();
                    break;
                case EnvironmentHelper.RunningEnv.Windows:
                case EnvironmentHelper.RunningEnv.WindowsDesktopApplication:                    
                    services.AddSingleton<IMaintenanceWorker, MaintenanceWorkerDesktopLinux>();
                    services.AddSingleton<IHmiHwModuleHelper, DesktopHmiHwModuleHelper>();
                    services.AddSingleton<IOperatingSystemInfo, OperatingSystemInfoDummy>();
                    break;
                case EnvironmentHelper.RunningEnv.Linux:
                case EnvironmentHelper.RunningEnv.Unknown:
                    services.AddSingleton<IMaintenanceWorker, MaintenanceWorkerDesktopWindows>();
                    services.AddSingleton<IHmiHwModuleHelper, DesktopHmiHwModuleHelper>();
                    services.AddSingleton<IOperatingSystemInfo, OperatingSystemInfoDummy>();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads the integer under DebugDelayS and, when it is found and positive, blocks the
        /// calling thread for that many seconds, so 5 gives Task.Delay(5000). A missing, zero or
        /// negative value returns at once, and CancellationToken.None means the wait cannot be cut
        /// short.
        /// </summary>
        private void DebugDelay()
        {
            (var foundIt, int delay) = SettingsHelper.GetIntegerValueFor(Configuration, DebugDelayName);
            if (foundIt && delay > 0)
            {
                Task.Delay(delay * 1000, CancellationToken.None).Wait(CancellationToken.None);
            }
        }

        /// <summary>
        /// Only when the logging configuration file exists, it sets the static LoggingConfiguration
        /// and turns off G5SystemBase's own logging initialization; a missing file leaves both
        /// unchanged. Any exception is printed to the console and startup continues.
        /// </summary>
        private void ConfigureLogger()
        {
            try
            {
                var loggingConfigFile = LoggingSettings.LoggingConfigurationFile;
                if (System.IO.File.Exists(loggingConfigFile))
                {
                    LoggingConfiguration = LoggingDynamicPathConfigurator.Instance;
                    Log.LogInfo("============================ Logging configured using configuration file " + loggingConfigFile + " =================================== ");

                    // We do not want to create a single big logfile but each system into a separate file (see setup of G5System)
                    G5.Api.System.G5SystemBase<G5.Api.Devices.FactoryDevice, G5.Api.Boards.FactoryControllerBoard, G5.Api.Boards.FactoryConverterBoard>.InitializeLogging = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Startup ConfigureLogger had an exception " + e);
            }
        }

        /// <summary>
        /// On LinuxArm, hands the cleanup to LogFileHelper together with this logger; on other
        /// platforms it does nothing. Exceptions are logged and not rethrown.
        /// </summary>
        private void SanitizeConsoleLogFiles()
        {
            try
            {
                //Basically a hack to get rid of too many console logs takwing all the harddisk space
                var platform = EnvironmentHelper.GetRunningEnvironment();

                if (platform == EnvironmentHelper.RunningEnv.LinuxArm)
                {
                    LogFileHelper lf = new LogFileHelper(Log);
                    lf.SanitizeLogFiles();
                }

            }
            catch(Exception ex)
            {
                Log?.LogError("Startup.SanitizeConsoleLogFiles caught an exception " + ex);
            }
        }

        /// <summary>
        /// Only on LinuxArm: scans the top level of /var/log/nginx, without subdirectories, and
        /// deletes each file larger than LogFileHelper.MaxLogFileSize.
        /// </summary>
        private void SanitizeNginxLogFiles()
        {
            try
            {
                var platform = EnvironmentHelper.GetRunningEnvironment();

                if (platform == EnvironmentHelper.RunningEnv.LinuxArm)
                {
                    try
                    {
                        var directoryPath = "/var/log/nginx";
                        // GetFiles throws when the directory is missing; the inner catch then logs
                        // the exception and also writes it to the console.
                        var files = System.IO.Directory.GetFiles(directoryPath);
                        if (files != null && files.Length > 0)
                        {
                            // The catch sits outside the loop, so an exception on one file ends
                            // the scan for the files after it.
                            foreach (var file in files)
                            {
                                Log?.LogDebug("SanitizeNginxLogFiles: checking file " + file);
                                var fileInfo = new System.IO.FileInfo(file);
                                // MaxLogFileSize, 52428800 bytes, is 50 MiB (50 * 1024 * 1024). Files above that
                                // are deleted outright rather than truncated, and the size check
                                // is done per file, not on the directory total.
                                if (fileInfo.Length > LogFileHelper.MaxLogFileSize)
                                {
                                    Log?.LogError("SanitizeNginxLogFiles: file exceeds max size " + file + " ");
                                    System.IO.File.Delete(file);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log?.LogError($"SanitizeNginxLogFiles: caught exception {ex} ");
                        Console.WriteLine(ex);
                    }

                }

            }
            catch (Exception ex)
            {
                Log?.LogError("Startup.SanitizeNginxLogFiles caught an exception " + ex);
            }
        }

        /// <summary>
        /// Starts INetworkMonitoring only for the HardwareLinux, DesktopLinux and EmbeddedLinux
        /// module types, and only when EnableNetworkMonitoring is set. DelayMs is set to the
        /// monitor's own UpdateIntervallMs before Start, so an interval of 5000 gives a DelayMs of
        /// 5000; a null resolve is skipped.
        /// </summary>
        private void StartNetworkMonitoring(IServiceProvider serviceProvider)
        {
            //!!! This task runs on the hardware helper device only !!!
            if (WebApiSettings.ModuleType == HmiWebApiSettings.HmiModuleType.HardwareLinux ||
                WebApiSettings.ModuleType == HmiWebApiSettings.HmiModuleType.DesktopLinux || 
                WebApiSettings.ModuleType == HmiWebApiSettings.HmiModuleType.EmbeddedLinux)
            {
                if (WebApiSettings.EnableNetworkMonitoring)
                {
                    var networkMonitor = serviceProvider.GetService(typeof(INetworkMonitoring)) as INetworkMonitoring;
                    if (networkMonitor != null)
                    {
                        networkMonitor.DelayMs = networkMonitor.UpdateIntervallMs;
                        networkMonitor.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other starters, this one runs for every module type. DelayMs is set to twice
        /// UpdateIntervallMs before Start, so an interval of 1000 ms gives 2000 ms.
        /// </summary>
        private void StartHmiSettingsAnnouncer(IServiceProvider serviceProvider)
        {
            var settingsAnnouncer = serviceProvider.GetService(typeof(IPeriodicSettingsAnnouncer)) as IPeriodicSettingsAnnouncer;
            if (settingsAnnouncer != null)
            {
                settingsAnnouncer.DelayMs = 2* settingsAnnouncer.UpdateIntervallMs;
                settingsAnnouncer.Start();
            }
        }

        /// <summary>
        /// Needs a positive CpuTempMonitoringIntervalS and a HardwareLinux or EmbeddedLinux module.
        /// The interval is converted from seconds to milliseconds, so 10 gives 10000, and written
        /// to UpdateIntervallMs before Start.
        /// </summary>
        private void StartCpuTempMonitoring(IServiceProvider serviceProvider)
        {
            if (WebApiSettings.CpuTempMonitoringIntervalS > 0)
            {
                if (WebApiSettings.ModuleType == HmiWebApiSettings.HmiModuleType.HardwareLinux ||
                    WebApiSettings.ModuleType == HmiWebApiSettings.HmiModuleType.EmbeddedLinux)
                {
                    var TempMonitor = serviceProvider.GetService(typeof(ICpuTempMonitoring)) as ICpuTempMonitoring;
                    if (TempMonitor != null)
                    {
                        TempMonitor.UpdateIntervallMs = WebApiSettings.CpuTempMonitoringIntervalS * 1000;
                        TempMonitor.Start();
                    }
                }
            }           
        }
        
        /// <summary>
        /// Needs ConnectToTopConAtStartup and any module type other than Rcu. Skips the attempt
        /// when the connection manager is null or already connected; on success it logs the
        /// firmware version from GetFwCtrVersion, on failure it logs an error and startup goes on.
        /// </summary>
        private void ConnectToTopConDevice(IServiceProvider serviceProvider)
        {
            if (WebApiSettings.ConnectToTopConAtStartup == true)
            {
                if (WebApiSettings.ModuleType != HmiWebApiSettings.HmiModuleType.Rcu)
                {
                    var connectionManager = serviceProvider.GetService(typeof(ITargetConnectionManager)) as ITargetConnectionManager;

                    if (connectionManager != null && !connectionManager.IsConnectedToTopConDevice())
                    {
                        bool success = connectionManager.ConnectToTopConDevice();

                        // We are connected -> TopCon Device is online.
                        if (!success)
                        {
                            Log.LogError("Startup: Could not connect to the topConDevice.");
                        }
                        else
                        {
                            var ctrfw = GetFwCtrVersion(serviceProvider);
                            Log.LogError("Startup: connected to CTR with Version " + ctrfw);
                        }
                    }
                }
                else
                {
                    Log.LogInfo("Connection not established automatically at startup by the backend (because its an RCU module).");
                }

            }
            else
            {
                Log.LogInfo("Connection establishment at startup not configured in config file");
            }
        }

        /// <summary>
        /// Returns N/A unless the broker resolves and its tuple reports success in Item1, in which
        /// case Item2 is the version string. Exceptions are logged at info level and also leave
        /// N/A.
        /// </summary>
        private string GetFwCtrVersion(IServiceProvider serviceProvider)
        {
            string ctrFw = "N/A";
            try
            {
                var deviceInfoBroker = serviceProvider.GetService(typeof(IDeviceInfoValueBroker)) as IDeviceInfoValueBroker;

                if (deviceInfoBroker != null)
                {
                    var ctrFwPair = deviceInfoBroker.GetTopConCtrFwVersion();
                    if (ctrFwPair.Item1 == true)
                    {
                        ctrFw = ctrFwPair.Item2;
                    }
                    else
                    {
                        Log.LogInfo("Startup - GetFwCtrVersion .net api call failed.");
                    }
                }
            }
            catch(Exception e)
            {
                Log.LogInfo("Startup - GetFwCtrVersion caught an error " + e.Message);
            }
            return ctrFw;
        }
        /// <summary>
        /// LinuxArm only. A missing certificate or key file is written from the embedded resource
        /// named after the assembly plus Resources and the file name, creating the directory if
        /// needed; existing files are left alone. If either file was written, it either logs that
        /// PreventRebootOnCertRestore blocks the reboot, or waits 30 s and schedules one. Any
        /// exception is logged and not rethrown.
        /// </summary>
        private void EnsureDefaultCertificate(IServiceProvider serviceProvider)
        {
            try
            {
                // So we can later reboot the machine
                var mw = serviceProvider.GetService(typeof(IMaintenanceWorker)) as IMaintenanceWorker;
                bool certificateRestored = false;
                bool keyfileRestored = false;
                var platform = EnvironmentHelper.GetRunningEnvironment();

                // Container for the new certificate
                var destPath = $"//opt//ixmeto//cert//";
                string certFilename = destPath + "G5WebAPI.crt";
                string keyFilename = destPath + "G5WebAPI.key";

                var asm = Assembly.GetExecutingAssembly();
                var assemblyName = asm.GetName(true);

                if (platform == EnvironmentHelper.RunningEnv.LinuxArm)
                {
                    // Only changes in the linux environment
                    if (System.IO.File.Exists(certFilename) == false)
                    {
                        Log.LogWarning("cert missing, restore default");
                        string certName = $"{assemblyName.Name}." + "Resources" + "." + "G5WebAPI.crt";

                        using (var cStream = asm.GetManifestResourceStream(certName))
                        {
                            if ( null != cStream )
                            {
                                if (System.IO.Directory.Exists(destPath) == false)
                                {
                                    System.IO.Directory.CreateDirectory(destPath);
                                }
                                // FileMode.Create creates the file or truncates an existing one;
                                // the flag is set only after the copy returns.
                                using (Stream outStream = new System.IO.FileStream(certFilename, System.IO.FileMode.Create))
                                {
                                    cStream.CopyTo(outStream);
                                    certificateRestored = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        Log.LogDebug("EnsureDefaultCertificate: certificate already exists. no restore");
                    }

                    if (System.IO.File.Exists(keyFilename) == false)
                    {
                        Log.LogWarning("keyfile missing, restore default");
                        string keyName = $"{assemblyName.Name}." + "Resources" + "." + "G5WebAPI.key";

                        using (var kStream = asm.GetManifestResourceStream(keyName))
                        {
                            if ( null != kStream )
                            {
                                if (System.IO.Directory.Exists(destPath) == false)
                                {
                                    System.IO.Directory.CreateDirectory(destPath);
                                }
                                using (Stream outStream = new System.IO.FileStream(keyFilename, System.IO.FileMode.Create))
                                {
                                    kStream.CopyTo(outStream);
                                    keyfileRestored = true;
                                }
                            }
                            else
                            {
                                Log.LogError("EnsureDefaultCertificate: could not get the assembly resource stream for the key file");
                            }
                        }                    
                    }
                    else
                    {
                        Log.LogDebug("EnsureDefaultCertificate: key file already exists. no restore");
                    }

                    // Non-short-circuit OR over two plain bools, so the result is the same as with
                    // ||.
                    if (certificateRestored | keyfileRestored)
                    {
                        Log.LogWarning("At least one certificate file has been restored - reboot initiated");

                        if (WebApiSettings.PreventRebootOnCertRestore == true)
                        {
                            Log.LogWarning("Reboot required but prevented by setting.");
                        }
                        else
                        {
                            // Blocks the Configure call, and so the whole startup, for 30 seconds
                            // before the reboot is scheduled.
                            Task.Delay(30000).Wait(CancellationToken.None);
                            mw?.ScheduleReboot();
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogError($"EnsureDefaultCertificate: caught exception : {ex}");
            }
        }

        /// <summary>
        /// LinuxArm only: builds a TouchHelper from the configuration and applies its touch
        /// parameters; other platforms do nothing. No exception is caught here, so one would
        /// propagate out of Configure.
        /// </summary>
        private void SetTouchParameter()
        {
            var platform = EnvironmentHelper.GetRunningEnvironment();

            if (platform == EnvironmentHelper.RunningEnv.LinuxArm)
            {
                TouchHelper touch = new TouchHelper(this.Configuration);
                touch.SetTouchParameter();
            }
                
        }
    }
}
