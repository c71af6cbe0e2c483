/*
 * Extends the general network manager with a single check of the initial IP settings.
 */
namespace Ixmeto.G5.WebAPI.Core.Interfaces
{
    public interface IHmiModuleNetworkManager : INetworkManager
    {
        bool EnsureValidInitialIpSettings();
    }
}
