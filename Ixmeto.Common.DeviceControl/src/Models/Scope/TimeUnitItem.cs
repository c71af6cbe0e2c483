/*
 * Wraps a time unit with a label that Name recomputes from Type through ToShortString on every
 * read.
 */
using Ixmeto.Common.DeviceControl.Extensions;
using System;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    public class TimeUnitItem
    {
        public TimeUnitType Type { get; set; }

        public string Name { get { return Type.ToShortString(); } }

        public TimeUnitItem(TimeUnitType type)
        {
            Type = type;
        }
    }
}
