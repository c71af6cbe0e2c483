/*
 * Holds an HTTP status code and message, and ToString turns them into JSON through Newtonsoft.
 */
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Helper
{
    public class ErrorDetails
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
