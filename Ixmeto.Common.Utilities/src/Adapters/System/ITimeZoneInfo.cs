/*
 * Exposes TimeZoneInfo.Local through an interface so callers can substitute the local zone.
 */
using System;

namespace Ixmeto.Common.Utilities.Adapters.System
{
    public interface ITimeZoneInfo
    {
        TimeZoneInfo Local { get; }
    }

    public class TimeZoneInfoAdapter : ITimeZoneInfo
    {
        public TimeZoneInfo Local => TimeZoneInfo.Local;
    }
}
