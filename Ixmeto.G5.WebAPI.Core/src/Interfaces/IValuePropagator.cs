using System.Threading.Tasks;

namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    /// <summary>
    /// Distributes messages to all connected streaming clients.
    /// </summary>
    public interface IValuePropagator
    {
        /// <summary>
        /// Sends the message to all connected clients asynchronously.
        /// </summary>
        /// <param name="message">json message string</param>
        /// <returns></returns>
        Task SendMessageToAllAsync(string message);
    }
}
