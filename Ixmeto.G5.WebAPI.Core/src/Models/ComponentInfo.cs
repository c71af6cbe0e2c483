/*
 * Describes one device component as a title plus its item list, and a list type that holds many
 * components. Both properties are written to JSON under their own names.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models;

[Description("Contains information of a single component of the device.")]
public class ComponentInfo
{
   [JsonProperty(nameof(Title))]
   [Description("Name of the component.")]
   public string Title { get; set; }
   [JsonProperty(nameof(Infos))]
   [Description("List of all items inside the component and it's information.")]
   public InfoList Infos { get; }

   public ComponentInfo()
   {
      Infos = new InfoList();
      // A component whose title was never set reports "N/A".
      Title = "N/A";
   }
}

[Description("List of all components and it's informations.")]
public class ComponentInfoList : System.Collections.Generic.List<ComponentInfo>
{
   public ComponentInfoList()
   {
   }

   /// <summary>
   /// All three constructors only pass their arguments on to the matching List&lt;T&gt;
   /// constructors.
   /// </summary>
   public ComponentInfoList(System.Collections.Generic.IEnumerable<ComponentInfo> collection) : base(collection)
   {
   }

   public ComponentInfoList(int capacity) : base(capacity)
   {
   }
}
