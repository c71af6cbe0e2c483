/*
 * Maps each device state to its localized display text from StringResources, with one resource
 * entry for each of the nine named states.
 */
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.Common.EnumExtensions
{
   public static class G5StateExtensions
   {
      public static string ToResourceString(this G5State state)
      {
         switch (state)
         {
            case G5State.Undefined:
               return StringResources.TopConStateUndefined;

            case G5State.PowerUp:
               return StringResources.TopConStatePowerUp;

            case G5State.NotReady:
               return StringResources.TopConStateNotReady;

            case G5State.Ready:
               return StringResources.TopConStateReady;

            // The three VoltageOn states use the resource entries named Run, so VoltageOnPrepare
            // shows the RunPrepare text.
            case G5State.VoltageOnPrepare:
               return StringResources.TopConStateRunPrepare;

            case G5State.VoltageOn:
               return StringResources.TopConStateRun;

            case G5State.VoltageOnLeave:
               return StringResources.TopConStateRunLeave;

            case G5State.Test:
               return StringResources.TopConStateTest;

            case G5State.FirmwareUpdate:
               return StringResources.TopConStateFirmwareUpdate;

            // Only unnamed numbers reach this branch, and the result is not localized: (G5State)9
            // gives "9".
            default:
               return state.ToString();
         }
      }
   }
}
