/*
 * Maps trigger modes one to one between TriggerModeType and ScopeTriggerMode, in both directions.
 * Any value outside the five named members, such as an undefined integer cast to the enum, throws
 * NotImplementedException.
 */
using System;

using Ixmeto.Common.DeviceControl.Models.Scope;

namespace Ixmeto.G5.ApplicationLogic.Base.Board;

public static class TriggerModeTypeToScopeTriggerModeConverter
{
   /// <summary>
   /// Convert and ConvertBack are inverses for the five named modes, so a round trip returns the
   /// input.
   /// </summary>
   public static ScopeTriggerMode Convert(TriggerModeType triggerModeType)
   {
      var returnValue = triggerModeType switch
      {
         TriggerModeType.Immediately => ScopeTriggerMode.Immediately,
         TriggerModeType.PositiveEdge => ScopeTriggerMode.PositiveEdge,
         TriggerModeType.NegativeEdge => ScopeTriggerMode.NegativeEdge,
         TriggerModeType.BothEdges => ScopeTriggerMode.BothEdges,
         TriggerModeType.None => ScopeTriggerMode.None,
         _ => throw new NotImplementedException(),
      };
      return returnValue;
   }

   public static TriggerModeType ConvertBack(ScopeTriggerMode triggerModeType)
   {
      var returnValue = triggerModeType switch
      {
         ScopeTriggerMode.Immediately => TriggerModeType.Immediately,
         ScopeTriggerMode.PositiveEdge => TriggerModeType.PositiveEdge,
         ScopeTriggerMode.NegativeEdge => TriggerModeType.NegativeEdge,
         ScopeTriggerMode.BothEdges => TriggerModeType.BothEdges,
         ScopeTriggerMode.None => TriggerModeType.None,
         _ => throw new NotImplementedException(),
      };
      return returnValue;
   }
}
