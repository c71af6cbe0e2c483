/*
 * Implements the hardware-module helper with fixed answers: a constant CPU temperature reading,
 * and time setting always reporting success.
 */
using System;
using Ixmeto.G5.WebAPI.Core.Interfaces;

namespace Ixmeto.G5.WebAPI.WindowsDesktopHelper
{
    public class DesktopHmiHwModuleHelper : IHmiHwModuleHelper
    {
        public System.ValueTuple<bool, float> GetCpuTemperature()
        {
            // The first element marks the reading as valid.
            return (true, 64.65f);
        }

        public bool SetUtcTime(ulong linuxTime)
        {
            return true;
        }
    }
}
