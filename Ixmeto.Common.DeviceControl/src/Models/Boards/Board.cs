using Ixmeto.Common.DeviceControl.Models.Gridfile;
using Ixmeto.Common.DeviceControl.Models.ParametersFile;
using Ixmeto.Common.DeviceControl.Models.Scope;
using Ixmeto.Common.DeviceControl.Models.VariableFiles;

namespace Ixmeto.Common.DeviceControl.Models.Boards
{
    /// <summary>
    /// A board with the data for its var, scope, grid and parameter files. The related data
    /// objects exist from construction on, so callers fill them with nested initializers.
    /// </summary>
    public class Board : IBoard
    {
        /// <param name="deviceId">The device type id of the board.</param>
        /// <param name="type">The board type.</param>
        /// <param name="varFileIdentifier">The firmware identifier that the board's var file names contain.</param>
        /// <param name="name">The board name.</param>
        public Board(int deviceId, string type, string varFileIdentifier, string name)
        {
            DeviceId = deviceId;
            Type = type;
            Name = name;
            Description = string.Empty;
            AddressRange = new AddressRange();
            VarfileRelatedData = new VarfileRelatedData(varFileIdentifier, string.Empty);
            ScopeRelatedData = new ScopeRelatedData();
            GridfileRelatedData = new GridfileRelatedData();
            ParameterfileRelatedData = new ParameterfileRelatedData();
        }

        public int DeviceId { get; }
        public string Description { get; set; }
        public string Type { get; }
        public string Name { get; }
        public AddressRange AddressRange { get; set; }
        public VarfileRelatedData VarfileRelatedData { get; }
        public ScopeRelatedData ScopeRelatedData { get; }
        public GridfileRelatedData GridfileRelatedData { get; }
        public ParameterfileRelatedData ParameterfileRelatedData { get; }
    }
}
