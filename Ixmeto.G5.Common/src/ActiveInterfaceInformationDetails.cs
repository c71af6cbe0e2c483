namespace Ixmeto.G5.Common
{
   /// <summary>
   /// Id, name and connection state of one active interface, as the API hands them out.
   /// </summary>
   public class ActiveInterfaceInformationDetails
   {
      public ActiveInterfaceInformationDetails(ActiveInterfaceId interfaceId, string name, bool isConnected)
      {
         InterfaceId = interfaceId;
         Name = name;
         IsConnected = isConnected;
      }

      public ActiveInterfaceId InterfaceId { get; }

      public string Name { get; }

      public bool IsConnected { get; }
   }
}
