using System;

namespace Ixmeto.G5.Common
{
   [Serializable]
   public enum ActiveInterfaceId
   {
      /// <summary>
      /// Numbers are fixed; -1 marks no valid interface and 0 is the internal one.
      /// </summary>
      Invalid = -1,
      Internal = 0,

      // default connectable interfaces
      AnalogDigitalIo = 1,
      Usb = 2,
      Ethernet_1 = 3,

      // external connectable interfaces
      Ethernet_2 = 4,
      Ethernet_3 = 5,
      Ethernet_4 = 6,
      Ethernet_5 = 7,
      Hmi_1 = 8,
      Hmi_2 = 9,
      Hmi_3 = 10,

      // internal connectable
      Rcu = 11,

      // option card interfaces
      CanMp = 12,
      EtherCat = 13,
      Scpi = 14,
      Hil = 15,
   }
}
