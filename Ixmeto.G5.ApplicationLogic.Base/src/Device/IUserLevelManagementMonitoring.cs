/*
 * Provides a single ValueItem that tracks the active user level type, refreshed at the requested
 * frequency.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.Common;
using System.Security.Cryptography;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    public interface IUserLevelManagementMonitoring
    {
        /*
         * Get the access right that is currently active
         */
        ValueItem GetActiveUserLevelTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = ObjectDirectoryUtilities.ObjectIdNotUsed);
    }
}
