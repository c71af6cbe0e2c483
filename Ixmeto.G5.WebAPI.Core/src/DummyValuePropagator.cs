/*
 * Implements the propagator interface as a no-op: sending any message completes at once and
 * nothing is sent.
 */
using System.Threading.Tasks;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.Core
{
    public class DummyValuePropagator : IDummyValuePropagator
    { 
        public Task SendMessageToAllAsync(string message)
        {
            return Task.CompletedTask;
        } 
    }
}
