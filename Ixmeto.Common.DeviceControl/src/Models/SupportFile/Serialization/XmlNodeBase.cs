/*
 * Base of the support export nodes, which form a tree: a node built with a parent registers itself
 * in the parent's ChildNodes, and ResetNode walks that tree depth first. CreateChild builds a
 * child with this node as parent and also stores it in a typed list that the XML serializer
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.SupportFile.Serialization
{
    /// <summary>
    /// Base of the xml support elements, keeping track of the child nodes
    /// </summary>
    public abstract class XmlNodeBase
    {
        /// <summary>
        /// Not serialized; it exists only so that resets can reach every child.
        /// </summary>
        [XmlIgnore]
        public IList<XmlNodeBase> ChildNodes { get; } = new List<XmlNodeBase>();

        protected XmlNodeBase()
        {
        }

        /// <summary>
        /// A null parent is allowed and simply leaves the node unregistered.
        /// </summary>
        public XmlNodeBase(XmlNodeBase parent)
        {
            parent?.AddChild(this);
        }

        public virtual void ResetNode()
        {
            ResetChildren();
        }

        /// <summary>
        /// The factory receives this node, so a child built through a parent-taking constructor
        /// ends up both in ChildNodes and in the given list.
        /// </summary>
        public T CreateChild<T>(IList<T> list, Func<XmlNodeBase, T> factory) where T : XmlNodeBase
        {
            var item = factory(this);
            list.Add(item);
            return item;
        }

        /// <summary>
        /// Each child's own ResetNode runs, so clearable children empty their content before their
        /// own children are reset.
        /// </summary>
        private void ResetChildren()
        {
            foreach (var child in this.ChildNodes)
            {
                child.ResetNode();
            }
        }

        private void AddChild(XmlNodeBase node)
        {
            this.ChildNodes.Add(node);
        }
    }
}
