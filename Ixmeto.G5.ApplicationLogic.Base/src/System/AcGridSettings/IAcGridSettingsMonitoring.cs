using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Interface for the AC grid settings monitoring.
    /// </summary>
    public interface IAcGridSettingsMonitoring
    {
        /// <summary>
        /// Gets the nominal value value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The nominal value value item</returns>
        ValueItem GetNominalValueValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the standard value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The standard value item</returns>
        ValueItem GetStandardValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the available limits value item.
        /// </summary>
         /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The available limits value item</returns>
        ValueItem GetAvailableLimitsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 1 value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 1 value item</returns>
        ValueItem GetLowerLimit1ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 1 operating delay value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 1 operating delay value item</returns>
        ValueItem GetLowerLimit1DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 1 notification option value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 1 notification option value item</returns>
        ValueItem GetLowerLimit1NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 1 value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 1 value item.</returns>
        ValueItem GetUpperLimit1ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 1 operating delay value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 1 operating delay value item.</returns>
        ValueItem GetUpperLimit1DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 1 notification option value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 1 notification option value item</returns>
        ValueItem GetUpperLimit1NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 2 value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 2 value item</returns>
        ValueItem GetLowerLimit2ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 2 operating delay value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 2 operating delay value item</returns>
        ValueItem GetLowerLimit2DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 2 notification option value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 2 notification option value item</returns>
        ValueItem GetLowerLimit2NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 2 value item.
        /// </summary>
         /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 2 value item</returns>
        ValueItem GetUpperLimit2ValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 2 operating delay value item.
        /// </summary>
         /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 2 operating delay value item</returns>
        ValueItem GetUpperLimit2DelayValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 2 notification option value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 2 notification option value item</returns>
        ValueItem GetUpperLimit2NotificationOptionValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);

        /// <summary>
        /// Gets the settings valid value item.
        /// </summary>
        /// <param name="updateFrequency">Update frequency</param>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The settings valid value item</returns>
        ValueItem GetSettingsValidValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
