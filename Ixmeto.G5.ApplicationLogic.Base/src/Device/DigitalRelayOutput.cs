/*
 * Names the three relays with zero-based values 0 to 2. In DigitalOutputMask the same relays are
 * bits 128, 256 and 512.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    [Serializable]
    public enum DigitalRelayOutput
    {
        Relay1 = 0,
        Relay2 = 1,
        Relay3 = 2,
    }
}
