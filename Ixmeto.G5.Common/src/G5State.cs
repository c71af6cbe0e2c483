/*
 * Names the device states from power-up to firmware update, numbered 0 to 8; G5StateExtensions
 * maps each to display text.
 */
using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum G5State
   {
      Undefined = 0,
      PowerUp = 1,
      NotReady = 2,
      Ready = 3,
      VoltageOnPrepare = 4,
      VoltageOn = 5,
      VoltageOnLeave = 6,
      Test = 7,
      FirmwareUpdate = 8,
   }
}
