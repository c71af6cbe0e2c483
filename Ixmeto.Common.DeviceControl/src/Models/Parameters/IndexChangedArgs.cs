/*
 * Carries a sub-board type with either an old and new index or a parameter content; the content
 * constructor sets both indexes to zero, and the index constructor leaves ParameterContent null.
 */
using Ixmeto.Common.DeviceControl.Models.ParametersFile;


namespace Ixmeto.Common.DeviceControl.Models.Parameters;

public class IndexChangedArgs
{
    public IndexChangedArgs(string subBoardType, int oldIndex, int newIndex) 
    {
        SubBoardType = subBoardType;
        OldIndex = oldIndex;
        NewIndex = newIndex;
    }
    public IndexChangedArgs(string subBoardType, ParameterContent parameterContent)
    {
        SubBoardType= subBoardType;
        ParameterContent= parameterContent;
        OldIndex = 0;
        NewIndex = 0;
    }
    public ParameterContent ParameterContent { get; set; }
    public string SubBoardType { get; set; }
    public int OldIndex { get; set; }
    public int NewIndex { get; set; }
}
