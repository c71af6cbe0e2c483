using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;

using Ixmeto.Common.Utilities.Generics;


// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
#pragma warning disable CA1040 // Avoid empty interfaces
    /// <summary>
    /// Internal contract that maps one device object item to a ValueItem refreshed at the given
    /// update rate.
    /// </summary>
    internal interface IDataMonitoring
    {
        /// <summary>
        /// Implementations return a ValueItem bound to the given object item and refreshed at
        /// updateRate.
        /// </summary>
        ValueItem GetValueItem(IDeviceObjectItem deviceObjectItem, IoItemUpdateFrequencyT updateRate, byte callerId);
    }
#pragma warning restore CA1040 // Avoid empty interfaces
}
