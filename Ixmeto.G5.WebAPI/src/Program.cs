/*
 * Sets up and runs a web host on localhost port 3850. Before the host is built, a settings JSON
 * file is restored from an embedded resource when it is missing or zero-length, at the path that
 * SettingsFilePathHelper supplies. That same path is then added to configuration with reload on
 * change, followed by the command-line arguments. Logging goes to an uncoloured, single-line
 * console output with timestamps, and Kestrel gets minimum data rates for request and response
 * bodies.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Console;

using Ixmeto.Common.Utilities;

using Ixmeto.G5.WebAPI.Helper;


namespace Ixmeto.G5.WebAPI
{
    public class Program
    {
        /// <summary>
        /// Assembly Directory
        /// </summary>
        public static String AssemblyDirectory
        {
            get
            {
                // Location is the full path of the executing assembly file, and GetDirectoryName
                // strips the file name to leave its folder.
                string codeBase = Assembly.GetExecutingAssembly().Location;
                return Path.GetDirectoryName(codeBase);
            }
        }

        /// <summary>
        /// Access for kestrel minimum bytes per second
        /// </summary>
        private const int KestrelMinBytesPerSecond = 50;

        /// <summary>
        /// Maximum time in seconds until exception is throw
        /// </summary>
        private const int KestrelMaxTransferTime = 10;

        public static void Main(string[] args)
        {
            Console.Error.WriteLine("Program.Main called");
            Console.WriteLine("Program.Main 2 called");
            // CreateHostBuilder restores the settings file first, so configuration built by Build
            // can find it.
            IHostBuilder builder = CreateHostBuilder(args);
            IHost host = builder.Build();
            Console.Error.WriteLine("Program.Main before host.Run");
            Console.WriteLine("Program.Main before host.Run 2");
            // Run blocks until the host shuts down.
            host.Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args)
        {
            // This must come before Build, because the File.Exists check in the configuration
            // delegate runs only when the host is built.
            EnsureDefaultSettingsFile();
            string fileCustomSettingPath = Path.GetFullPath(SettingsFilePathHelper.GetCustomSettingFilePath());

            return CreateBuilder(args, fileCustomSettingPath);
        }

        private static IHostBuilder CreateBuilder(string[] args, string customSettingsPath)
        {

            IHostBuilder builder = Host.CreateDefaultBuilder(args);

            builder.ConfigureAppConfiguration(
                (hostingContext, config) =>
                {
                    // The JSON source is registered only if the file exists at build time, so a
                    // file created later is never loaded, despite reloadOnChange.
                    if (File.Exists(customSettingsPath))
                    {
                        config.AddJsonFile(customSettingsPath, optional: true, reloadOnChange: true);
                    }
                    // The command line keeps the last word over the settings file.
                    config.AddCommandLine(args);
                }
            );

            builder.ConfigureLogging(loggerbuilder =>
            {
                loggerbuilder
                .ClearProviders()
                .AddSimpleConsole(options =>
                {
                    options.ColorBehavior = LoggerColorBehavior.Disabled;
                    options.TimestampFormat = "[dd/MM/yy HH:mm:ss:fff]";
                    options.SingleLine = true;
                });
            });

            builder.ConfigureWebHostDefaults(webBuilder =>
           {
               // Only runs on local host on port 3850
               webBuilder.UseUrls("http://localhost:3850");
               webBuilder.UseKestrel(options =>
               {
                   // Kestrel allows a 10-second grace period, then ends a request whose body
                   // arrives slower than 50 bytes per second.
                   options.Limits.MinRequestBodyDataRate = new MinDataRate(KestrelMinBytesPerSecond, TimeSpan.FromSeconds(KestrelMaxTransferTime));
                   // Applies the same 50 bytes per second after 10 seconds to how fast the client
                   // reads the response.
                   options.Limits.MinResponseDataRate = new MinDataRate(KestrelMinBytesPerSecond, TimeSpan.FromSeconds(KestrelMaxTransferTime));
               });
               webBuilder.UseStartup<Startup>();
           });

            return builder;
        }

        /// <summary>
        /// This methods ensures the writable default settings file 
        /// </summary>
        private static void EnsureDefaultSettingsFile()
        {
            try
            {
                bool dirChanged = false;

                string sourceResourceSettingsFileName = @"tc5hmi_settings.json.default";
                // The file is restored where the configuration reads it (SettingsFilePathHelper).
                string destinationSettingFilePath = Path.GetFullPath(SettingsFilePathHelper.GetCustomSettingFilePath());
                string destinationSettingsFolder = Path.GetDirectoryName(destinationSettingFilePath);

                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName(true);

                //determine if restore is needed
                bool needToRestoreFile = false;
                // An existing non-empty file is kept as is; a missing file, or an empty one that
                // could be deleted, is restored.
                if (File.Exists(destinationSettingFilePath))
                {
                    FileInfo fileInfo = new FileInfo(destinationSettingFilePath);
                    //check the file is empty this is also needed if a totally new version of the software will be deployed and the file resource name change from time to time  
                    if (fileInfo.Length == 0)
                    {
                        try
                        {
                            // If the delete throws, needToRestoreFile stays false and the empty
                            // file is left in place.
                            File.Delete(destinationSettingFilePath);
                            needToRestoreFile = true;
                        }
                        catch (Exception exc)
                        {
                            Console.WriteLine($"EnsureDefaultSettingsFile: deleting the empty file failed {exc}");
                        }
                    }
                }
                else
                {
                    needToRestoreFile = true;
                }

                if (needToRestoreFile)
                {
                    Console.WriteLine($"settings file does not exist or is empty -> restore will be performed");
                    // Manifest resource names are the assembly's simple name plus the folder and
                    // file name joined by dots, so an assembly named A yields
                    // "A.Resources.tc5hmi_settings.json.default".
                    string sourceResourceName = $"{assemblyName.Name}.{"Resources"}.{sourceResourceSettingsFileName}";
                    // This returns null when no embedded resource has that name; then nothing is
                    // written and no delay follows.
                    Stream resourceStream = assembly.GetManifestResourceStream(sourceResourceName);
                    if (resourceStream != null)
                    {
                        if (!Directory.Exists(destinationSettingsFolder))
                        {
                            Directory.CreateDirectory(destinationSettingsFolder);
                        }
                        // FileMode.Create creates the file, or truncates it if it reappeared after
                        // the existence check.
                        using (FileStream fileStream = new FileStream(destinationSettingFilePath, FileMode.Create))
                        {
                            resourceStream.CopyTo(fileStream);
                            dirChanged = true; // the directory changed -> we have to give the file system some time 
                        }
                    }
                }

                if (dirChanged)
                {
                    // Startup blocks for one second, but only when a file was actually written.
                    Task.Delay(1000).Wait(CancellationToken.None);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing or unwritable folder, is logged and swallowed, so
                // startup continues without a restored file.
                Console.WriteLine($"EnsureDefaultSettingsFile caugth an exception {ex}");
            }
        }
    }
}
