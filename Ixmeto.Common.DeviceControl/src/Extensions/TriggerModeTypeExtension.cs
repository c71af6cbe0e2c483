/*
 * Maps each trigger mode to its localized display text from the Translator resources.
 */
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.Resources;
using System;

namespace Ixmeto.Common.DeviceControl.Extensions
{
    public static class TriggerModeTypeExtension
    {
        public static string ToDisplayName(this TriggerModeType triggerModeType)
        {
            switch (triggerModeType)
            {
            case TriggerModeType.Immediately:
                return Translator.TriggerModeImmediately;
            case TriggerModeType.PositiveEdge:
                return Translator.TriggerModePositiveEdge;
            case TriggerModeType.NegativeEdge:
                return Translator.TriggerModeNegativeEdge;
            case TriggerModeType.BothEdges:
                return Translator.TriggerModeBothEdges;
            case TriggerModeType.None:
                return Translator.TriggerModeNone;
            default:
                // Any value outside the five listed modes, such as an integer cast to the enum,
                // throws instead of yielding a default text.
                throw new ArgumentOutOfRangeException(nameof(triggerModeType));
            }
        }
    }
}
