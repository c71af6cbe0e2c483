#region NuGet Packages

using Ixmeto.G5.Common;

#endregion NuGet Packages

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{ 
    /// <summary>
    /// Implements scope variable description
    /// </summary>
    /// <seealso cref="Ixmeto.G5.ApplicationLogic.Base.Board.IScopeVariableDescription" />
    public class ScopeVariableDescription : IScopeVariableDescription
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScopeVariableDescription"/> class.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="unit">The unit.</param>
        /// <param name="address">The address.</param>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="scaleFactor">The scale factor.</param>
        /// <param name="requiredUserLevel">The required user level.</param>
        public ScopeVariableDescription(
            uint id,
            string name,
            string description,
            string unit,
            uint address,
            ScopeVariableDataType dataType,
            float scaleFactor,
            UserLevelType requiredUserLevel)
        {
            // Values are stored exactly as passed. Nothing is validated, so null strings and a
            // zero scale factor are kept as given, and the description cannot change afterwards.
            Id = id;
            Name = name;
            Description = description;
            RequiredUserLevel = requiredUserLevel;
            DataType = dataType;
            // The address is kept alongside the data type. Together they describe what to set as
            // the trigger address and trigger data type for this variable.
            Address = address;
            // The scale factor is stored without being applied here. Any conversion of raw samples
            // using it happens elsewhere.
            ScaleFactor = scaleFactor;

            Unit = unit;
        }

        /// <summary>
        /// Gets the identifier of a scope variable
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public uint Id { get;  }

        /// <summary>
        /// Gets the name of a scope variable
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; }

        /// <summary>
        /// Gets the description of a scope variable
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; }
        
        /// <summary>
        /// Gets the user level
        /// </summary>
        /// <value>
        /// The user level.
        /// </value>
        public UserLevelType RequiredUserLevel { get; }

        /// <summary>
        /// Gets the data type of a scope variable
        /// </summary>
        /// <value>
        /// The type of the data.
        /// </value>
        public ScopeVariableDataType DataType { get; }

        /// <summary>
        /// Gets the address of a scope variable
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public uint Address { get; }

        /// <summary>
        /// Gets the scale factor of a scope variable
        /// </summary>
        /// <value>
        /// The scale factor.
        /// </value>
        public float ScaleFactor { get; }

        /// <summary>
        /// Gets the unit of a scope variable
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; }
    }
}
