/*
 * Describes one scope variable: id, name, description, required user level, data type, address,
 * scale factor and unit.
 */
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
    public interface IScopeVariableDescription
    {
        uint Id { get; }

        string Name { get; }

        string Description { get; }

        UserLevelType RequiredUserLevel { get; }

        ScopeVariableDataType DataType { get; }

        uint Address { get; }

        float ScaleFactor { get; }

        string Unit { get; }

    }
}
