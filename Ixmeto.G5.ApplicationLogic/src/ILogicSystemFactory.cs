using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Factory to create the logic system.
    /// </summary>
    public interface ILogicSystemFactory
    {
        /// <summary>
        /// Gets the G5 logic system.
        /// </summary>
        /// <param name="applicationType"><see cref="ApplicationType"/> application-type</param>
        /// <returns><see cref="ILogicSystem"/></returns>
        ILogicSystem GetLogicG5System(ApplicationType applicationType);
    }
}
