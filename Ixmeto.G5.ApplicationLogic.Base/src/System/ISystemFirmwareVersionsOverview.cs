using System;

namespace Ixmeto.G5.ApplicationLogic.Base.System
{
    /// <summary>
    /// The system firmware versions overview interface returning special information for the system.
    /// </summary>
    /// <seealso cref="IFirmwareVersionsOverview" />
    public interface ISystemFirmwareVersionsOverview : IFirmwareVersionsOverview
    {
        /// <summary>
        /// Provides the lower most object dictionary version of all the recognized controller boards
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>Lower most object dictionary version of all the recognized controller boards</returns>
        Version GetControllerBoardLowerMostObjectDirectoryVersion(byte callerId = 0);
    }
}
