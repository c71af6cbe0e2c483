/*
 * Holds one variable file's header, its parsed entries, its source path and its sub-board type.
 * Setting SubBoardType also looks up SubBoardName through BoardsController.Instance, which keeps
 * the two in step. Until SubBoardType is set, the name is "None".
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Parameters;

namespace Ixmeto.Common.DeviceControl.Models.VariableFiles
{
    public class Varfile
    {
        private string _subBoardType;

        public Varfile()
        {
            SubBoardName = "None";
        }

        public IHeader VariableHeader { get; set; }

        public IList<VariableContentDto> Content { get; set; }

        public string SubBoardType
        {
            get => _subBoardType;
            set
            {
                _subBoardType = value;
                SubBoardName = BoardsController.Instance.Name(_subBoardType);
            }
        }

        public string SubBoardName { get; private set; }

        public string Path { get; set; }

        public static Varfile EmptyVarFile(string subBoardType)
        {
            // Has no header, so ToString returns an empty string for it.
            return new Varfile {SubBoardType = subBoardType, VariableHeader = null, Content = null};
        }

        public override string ToString()
        {
            if (VariableHeader == null)
            {
                return String.Empty;
            }
            // Example output: header name "Main" with version "1.2" gives "Main <1.2>".
            return VariableHeader.Name + " <" + VariableHeader.Version + ">";
        }
    }
}
