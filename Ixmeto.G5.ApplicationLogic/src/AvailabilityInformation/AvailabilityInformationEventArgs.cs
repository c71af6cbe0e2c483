/*
 * Event payload that reports which of five aspects changed: system, active interface, user level,
 * system state or product type. The flags are get-only and set only at construction, so handlers
 * can check each one separately.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.AvailabilityInformation
{
    public class AvailabilityInformationEventArgs : EventArgs
    {
        public bool SystemChanged { get; }
        public bool ActiveInterfaceChanged { get; }
        public bool UserLevelChanged { get; }
        public bool SystemStateChanged { get; }
        public bool ProductTypeChanged { get; }

        public AvailabilityInformationEventArgs(bool systemChanged, bool activeInterfaceChanged, bool userLevelChanged, bool systemStateChanged, bool productTypeChanged)
        {
            SystemChanged = systemChanged;
            ActiveInterfaceChanged = activeInterfaceChanged;
            UserLevelChanged = userLevelChanged;
            SystemStateChanged = systemStateChanged;
            ProductTypeChanged = productTypeChanged;
        }

        /// <summary>
        /// With this constructor every flag stays false, so no aspect is marked as changed.
        /// </summary>
        public AvailabilityInformationEventArgs()
        { }
    }
}
