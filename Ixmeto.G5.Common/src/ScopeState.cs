using System;

namespace Ixmeto.G5.Common
{
   [Serializable, Flags]
   public enum ScopeState
   {
      Idle = 0, // Waiting for channel to be set ready.
      Recording = 1, // Recording is active (i.e. pre-trigger time is running).
      WaitForTrigger = 2,
      /// <summary>
      /// Its value is 3, the two flags together, so test with HasFlag and not by equality alone.
      /// </summary>
      RecordingWaitForTrigger = Recording + WaitForTrigger, // Recording is waiting for trigger.
   }
}
