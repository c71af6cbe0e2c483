namespace Ixmeto.Common.Logging
{
    /// <summary>
    /// The shared log of the information log flow: its hierarchies name where a message is logged.
    /// </summary>
    public sealed class Log
    {
        /// <summary>
        /// The shared instance.
        /// </summary>
        public static Log Instance { get; } = new Log();

        /// <summary>
        /// The empty hierarchy that every logging address starts from.
        /// </summary>
        public LogHierarchy RootHierarchy { get; } = new LogHierarchy(Array.Empty<string>());
    }

    /// <summary>
    /// A logging address such as 'System'.'Message'.Group: a path of node names. Each change gives a new hierarchy.
    /// </summary>
    public sealed class LogHierarchy
    {
        /// <summary>
        /// The name of the level node that AddMessage adds.
        /// </summary>
        public const string MessageLevel = "Message";

        private readonly IReadOnlyList<string> _nodes;

        public LogHierarchy(IEnumerable<string> nodes)
        {
            _nodes = nodes.ToList();
        }

        public LogHierarchy Add(string node) => new LogHierarchy(_nodes.Append(node ?? string.Empty));

        public LogHierarchy AddMessage() => Add(MessageLevel);

        /// <summary>
        /// Adds the nodes of a dotted group name, such as "First.Second", one node each.
        /// </summary>
        public LogHierarchy PushGroupAddition(string group) => new LogHierarchy(_nodes.Concat((group ?? string.Empty).Split('.')));

        public LogHierarchy RemoveItemAt(int index) => new LogHierarchy(_nodes.Where((_, i) => i != index));

        public int GetCountLogNodes() => _nodes.Count;

        public override string ToString() => string.Join(".", _nodes);
    }
}
