namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{

    /// <summary>
    /// Support element that allows to clear containing list of information
    /// </summary>
    public abstract class ClearableXmlNodeBase : XmlNodeBase
    {
        protected ClearableXmlNodeBase()
        {
        }

        protected ClearableXmlNodeBase(XmlNodeBase parent) : base(parent)
        {
        }

        /// <summary>
        /// Clears the content of this node and resets all children recursively
        /// </summary>
        public override void ResetNode()
        {
            // The node's own lists are cleared before its children are reset.
            ClearContent();
            base.ResetNode();
        }

        /// <summary>
        /// Each subclass empties the lists it owns. This is called on every ResetNode.
        /// </summary>
        public abstract void ClearContent();
    }
}
