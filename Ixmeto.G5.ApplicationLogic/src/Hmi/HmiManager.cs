/*
 * Talks to a device's REST API over HTTP: it reads firmware update progress, uploads a firmware
 * file, and asks whether the device is connected. Setting TargetIp builds the base address that
 * every request path is resolved against; while it is null, each call ends in its caught-exception
 * path. Each method creates its own handler and client with its own timeout, and all of them share
 * the certificate callback. Failures become return values rather than exceptions: progress 0,
 * connection false, or a false flag with a message.
 */
namespace Ixmeto.G5.ApplicationLogic.Hmi
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;
    using Ixmeto.Common.Logging;
    using Newtonsoft.Json;
    using Ixmeto.G5.ApplicationLogic.Base;
    using System.Net;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using System.Net.Security;
    using System.Net.NetworkInformation;

    /// <summary>
    /// Functions to interact with HMI.
    /// </summary>
    public class HmiManager : IHmiManager
    {
        /// <summary>
        /// Logger like all classes in our project
        /// </summary>
        protected ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        /// <summary>
        /// Base URL for building and call the HMI Rest API
        /// </summary>
        private Uri _baseAddress;

        /// <summary>
        /// timout for the update http-request in seconds
        /// </summary>
        private int UpdateTimeoutS = 10 * 60;

        /// <summary>
        /// IP for communication to the G5;
        /// </summary>
        private IPAddress _targetIp;

        /// <summary>
        /// Set or Get the TargetIP for Communication to the G5.
        /// </summary>
        public IPAddress TargetIp
        {
            get { return _targetIp; }
            set
            {
                _targetIp = value;
                _baseAddress = _targetIp != null ? new Uri("http://" + _targetIp.ToString()) : null;
            }
        }

        #region HttpAccess

        /// <inheritdoc/>
        public async Task<int> GetProgressAsync()
        {
            int progress = 0;
            using var handler = new HttpClientHandler() { ServerCertificateCustomValidationCallback = RestServerCertificateValidationCallback };

            // The five-second timeout keeps a progress poll short; a timeout, a refused connection
            // or a bad body all fall into the catch below and leave progress at 0.
            using (var httpClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5), BaseAddress = _baseAddress })
            using (var request = new HttpRequestMessage(HttpMethod.Get, "/api/Maintenance/FirmwareUpdateProgress"))
            {
                try
                {
                    HttpResponseMessage responseMessage = await httpClient.SendAsync(request);

                    if (responseMessage.StatusCode == HttpStatusCode.OK)
                    {
                        // The body is read synchronously through Result and unwrapped from
                        // RestResponseObject; the cast truncates toward zero, so 42.9 percent
                        // reports 42, and a body of null throws and also ends as 0.
                        RestResponseObject<float> responseObject = JsonConvert.DeserializeObject<RestResponseObject<float>>(responseMessage.Content.ReadAsStringAsync().Result);
                        progress = (int)responseObject.Result;
                    }

                }
                catch (Exception)
                {
                    // do nothing here, because the device may hard stopped and restart
                }
            }

            return progress;
        }

        /// <inheritdoc/>
        public async Task<(bool, string)> PerformTheUpdateAsync(FileInfo fi)
        {
            // A missing file is reported without any network call.
            if (fi.Exists)
            {
                try
                {
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, "/api/Maintenance/UpdateFirmware");

                    // The whole file is read into memory and sent as a multipart form field named
                    // file, carrying the file's own name.
                    byte[] binaryData = File.ReadAllBytes(fi.FullName);
                    ByteArrayContent binaryContent = new ByteArrayContent(binaryData);

                    MultipartFormDataContent dataContent = new MultipartFormDataContent();
                    dataContent.Add(binaryContent, "file", fi.Name);
                    request.Content = dataContent;

                    using var handler = new HttpClientHandler() { ServerCertificateCustomValidationCallback = RestServerCertificateValidationCallback };

                    // Uses UpdateTimeoutS, 10 * 60 = 600 seconds, because the POST carries the
                    // whole image and waits for the server's reply.
                    using var httpClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(UpdateTimeoutS), BaseAddress = _baseAddress };
                    var response = await httpClient.SendAsync(request).ConfigureAwait(false);

                    // Only status 200 counts as success; any other code is logged and returned in
                    // the message, for example "Http ErrorCode NotFound".
                    if (response.StatusCode == HttpStatusCode.OK)
                    {                       
                        // file transferred, server should have update itself by this time
                        return (true, string.Empty);
                    }
                    else
                    {
                        Logger.LogError($"Http ErrorCode {response.StatusCode}");
                        return (false, $"Http ErrorCode {response.StatusCode}");
                    }
                }
                catch (Exception ex)
                {
                    // Timeouts, a null base address and file read errors all land here; the caller
                    // gets a generic message while the log keeps the exception text.
                    Logger.LogError("PerformTheUpdateAsync caught exception " + ex.Message);
                    return (false, "Exception during the update");
                }
            }
            else
            {
                Logger.LogError("Error Processing the file");
                return (false, "Error Processing the file");
            }
        }

        /// <inheritdoc/>
        public async Task<bool> IsConnectedToG5DeviceAsync()
        {
            bool isConnected = false;

            using var handler = new HttpClientHandler() { ServerCertificateCustomValidationCallback = RestServerCertificateValidationCallback};

            using (var httpClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(2), BaseAddress = _baseAddress })
            using (var request = new HttpRequestMessage(HttpMethod.Get, "/api/System/ConnectedToG5Device"))
            {
                // An HttpClient timeout or an unreachable host surfaces as TaskCanceledException
                // and quietly yields false; any other exception is printed to the console and also
                // yields false.
                try
                {
                    HttpResponseMessage responseMessage = await httpClient.SendAsync(request).ConfigureAwait(false);
                    
                    // A non-200 reply leaves isConnected false without reading the body.
                    if (responseMessage.StatusCode == HttpStatusCode.OK)
                    {
                        RestResponseObject<bool> responseObject = JsonConvert.DeserializeObject<RestResponseObject<bool>>(responseMessage.Content.ReadAsStringAsync().Result);

                        isConnected = responseObject.Result;
                    }
                }
                catch (TaskCanceledException)
                {
                    // just skip this, the server is not reachable, so everything is fine.
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }

            return isConnected;
        }

        /// <summary>
        /// Returns true only when the reported errors equal exactly RemoteCertificateNameMismatch;
        /// a mismatch combined with another flag, such as a chain error, yields false.
        /// </summary>
        private static bool RestServerCertificateValidationCallback(HttpRequestMessage message, X509Certificate2 cert, X509Chain chain, SslPolicyErrors errors)
        {            
            if (errors == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                // in this case we are connecting to a computer with IP Address, so it will never match the CN in the cert         
                return true;
            }
            return false;
        }
        #endregion
    }
}
