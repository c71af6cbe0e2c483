using System.ComponentModel;
using static Ixmeto.G5.WebAPI.Core.Models.SystemModel;

namespace Ixmeto.G5.WebAPI.Core.Models;

/// <summary>
/// Describes one interface client. The parameterless constructor gives an Invalid id, an empty name
/// and not connected.
/// </summary>
[Description("Information about an active interface client")]
public class ActiveInterfaceInfo
{
   /// <summary> defines the interface channel. </summary>
   [Description("Defines the chanel.")]
   public ActiveInterfaceId InterfaceId { get; set; }
   /// <summary> Name of the client </summary>
   [Description("Name of the client.")]
   public string Name { get; set; }
   /// <summary> Interface client connection state </summary>
   [Description("Tells if the client is currently connected.")]
   public bool IsConnected { get; set; }

   public ActiveInterfaceInfo() : this(ActiveInterfaceId.Invalid, string.Empty, false)
   {
   }

   public ActiveInterfaceInfo(ActiveInterfaceId interfaceId, string name, bool isConnected)
   {
      InterfaceId = interfaceId;
      Name = name;
      IsConnected = isConnected;
   }
}
