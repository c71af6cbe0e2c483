using System;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Interface for the AC grid settings.
    /// </summary>
    public interface IAcGridSettings<TStandard> where TStandard: struct, Enum
    {
        /// <summary>
        /// Gets the nominal value.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The nominal value</returns>
        float GetNominalValue(byte callerId = 0);

        /// <summary>
        /// Sets the nominal value.
        /// </summary>
        /// <param name="nominalValue">nominal value in V</param>
        /// <param name="callerId">Invoker id</param>
        void SetNominalValue(float nominalValue, byte callerId = 0);

        /// <summary>
        /// Gets the type of the customizable limits.
        /// I.e. the IEEE 1547 only allows to set the second limit.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The avaulable limits</returns>
        public LimitAvailability GetAvailableLimits(byte callerId = 0);

        /// <summary>
        /// Gets the standard.
        /// </summary> 
        /// <param name="callerId">Invoker id</param>
        /// <returns>The standard</returns>
        TStandard GetStandard(byte callerId = 0);

        /// <summary>
        /// Sets the standard.
        /// </summary>
        /// <param name="standard">The standard</param>
        /// <param name="callerId">Invoker id</param>
        void SetStandard(TStandard standard, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 1.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 1</returns>
        float GetLowerLimit1(byte callerId = 0);

        /// <summary>
        /// Sets the lower limit 1.
        /// </summary>
        /// <param name="limit">The lower limit 1 in V</param>
        /// <param name="callerId">Invoker id</param>
        void SetLowerLimit1(float limit, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 1 operating delay.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 1 operating delay</returns>
        float GetLowerLimit1Delay(byte callerId = 0);

        /// <summary>
        /// Sets the lower limit delay 1.
        /// </summary>
        /// <param name="delay">The lower limit 1 operating delay in s</param>
        /// <param name="callerId">Invoker id</param>
        void SetLowerLimitDelay1(float delay, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 1 notification option.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 1 notification option.</returns>
        LimitNotificationOption GetLowerLimit1NotificationOption(byte callerId = 0);

        /// <summary>
        /// Sets the lower limit 1 notification option.
        /// </summary>
        /// <param name="notificationOption">The lower limit 1 notification option</param>
        void SetLowerLimit1NotificationOption(LimitNotificationOption notificationOption, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 1
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 1</returns>
        float GetUpperLimit1(byte callerId = 0);

        /// <summary>
        /// Sets the upper limit 1.
        /// </summary>
        /// <param name="limit">The upper limit 1 in V</param>
        /// <param name="callerId">Invoker id</param>
        void SetUpperLimit1(float limit, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 1 operating delay.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 1 operating delay</returns>
        float GetUpperLimit1Delay(byte callerId = 0);

        /// <summary>
        /// Sets the upper limit delay 1.
        /// </summary>
        /// <param name="delay">The upper limit 1 operating delay in s</param>
        /// <param name="callerId">Invoker id</param>
        void SetUpperLimit1Delay1(float delay, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 1 notification option.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 1 notification option.</returns>
        LimitNotificationOption GetUpperLimit1NotificationOption(byte callerId = 0);

        /// <summary>
        /// Sets the upper limit 1 notification option.
        /// </summary>
        /// <param name="notificationOption">The upper limit 1 notification option</param>
        void SetUpperLimit1NotificationOption(LimitNotificationOption notificationOption, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 2
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 2</returns>
        float GetLowerLimit2(byte callerId = 0);

        /// <summary>
        /// Sets the lower limit 2.
        /// </summary>
        /// <param name="limit">The lower limit 2 in V</param>
        /// <param name="callerId">Invoker id</param>
        void SetLowerLimit2(float limit, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 2 operating delay.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 2 operating delay</returns>
        float GetLowerLimit2Delay(byte callerId = 0);

        /// <summary>
        /// Sets the lower limit delay 2.
        /// </summary>
        /// <param name="delay">The lower limit 2 operating delay in s</param>
        /// <param name="callerId">Invoker id</param>
        void SetLowerLimit2Delay1(float delay, byte callerId = 0);

        /// <summary>
        /// Gets the lower limit 2 notification option.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The lower limit 2 notification option.</returns>
        LimitNotificationOption GetLowerLimit2NotificationOption(byte callerId = 0);

        /// <summary>
        /// Sets the lower limit 2 notification option.
        /// </summary>
        /// <param name="notificationOption">The lower limit 2 notification option</param>
        /// <param name="callerId">Invoker id</param>
        void SetLowerLimit2NotificationOption(LimitNotificationOption notificationOption, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 2
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 2</returns>
        float GetUpperLimit2(byte callerId = 0);

        /// <summary>
        /// Sets the upper limit 2.
        /// </summary>
        /// <param name="limit">The upper limit 2 in V</param>
        /// <param name="callerId">Invoker id</param>
        void SetUpperLimit2(float limit, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 2 operating delay.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 2 operating delay</returns>
        float GetUpperLimit2Delay(byte callerId = 0);

        /// <summary>
        /// Sets the upper limit delay 2.
        /// </summary>
        /// <param name="delay">The upper limit 2 operating delay in s</param>
        /// <param name="callerId">Invoker id</param>
        void SetUpperLimit2Delay1(float delay, byte callerId = 0);

        /// <summary>
        /// Gets the upper limit 2 notification option.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns>The upper limit 2 notification option.</returns>
        LimitNotificationOption GetUpperLimit2NotificationOption(byte callerId = 0);

        /// <summary>
        /// Sets the upper limit 2 notification option.
        /// </summary>
        /// <param name="notificationOption">The upper limit 2 notification option</param>
        /// <param name="callerId">Invoker id</param>
        void SetUpperLimit2NotificationOption(LimitNotificationOption notificationOption, byte callerId = 0);

        /// <summary>
        /// Checks for correct limits - i.e. higher lower limits then the higher higher limits.
        /// </summary>
        /// <param name="callerId">Invoker id</param>
        /// <returns><code ref="true">true</code> if the limits are correct; otherwise false</returns>
        bool AreSettingsValid(byte callerId = 0);
    }
}
