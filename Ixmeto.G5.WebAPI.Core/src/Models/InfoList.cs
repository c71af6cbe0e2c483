/*
 * Collects key/value string pairs as InfoItem entries, and adds an Add overload that builds the
 * item.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    /// <summary>
    /// List of all components and it's information.
    /// </summary>
    [Description("List of all components and it's information.")]
    public class InfoList : List<InfoItem>
    {
        public InfoList()
        {
        }

        public InfoList(IEnumerable<InfoItem> collection) : base(collection)
        {
        }

        public InfoList(int capacity) : base(capacity)
        {
        }

        public void Add(string key, string value)
        {
            // Keys are not checked, so the same key can appear more than once.
            this.Add(new InfoItem { Key = key, Value = value});
        }
    }
}
