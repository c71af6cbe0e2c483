/*
 * Wraps a trigger mode with a label that Name recomputes from Type through ToDisplayName on every
 * read.
 */
using Ixmeto.Common.DeviceControl.Extensions;
using System;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    public class TriggerModeItem
    {
        public TriggerModeType Type { get; set; }

        public string Name { get { return Type.ToDisplayName(); } }

        public TriggerModeItem(TriggerModeType type)
        {
            Type = type;
        }
    }
}
