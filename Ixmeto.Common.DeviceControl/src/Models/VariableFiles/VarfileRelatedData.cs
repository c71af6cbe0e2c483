/*
 * Holds a variable file identifier, a file filter and an optional shortcut, which is null when not
 * given. The constructor does no validation.
 */
namespace Ixmeto.Common.DeviceControl.Models.VariableFiles
{
    public class VarfileRelatedData
    {
        public VarfileRelatedData(string varFileIdentifier, string varFileFilter, string insertVarShortCut = null)
        {
            VarFileIdentifier = varFileIdentifier;
            VarFileFilter = varFileFilter;
            InsertVarShortCut = insertVarShortCut;
        }

        public string VarFileIdentifier { get; set; }

        public string VarFileFilter { get; set; }

        public string InsertVarShortCut { get; set; }
    }
}
