using Ixmeto.G5.WebAPI.Core.Models.FuncGen;
using System.Collections.Generic;

namespace Ixmeto.G5.WebAPI.Core.Helper.FuncGen
{
    /// <summary>
    /// Dictionary to handle a list of valid commands for a certain funcgen state
    /// </summary>
    public class StateValidCommandsDictionary : Dictionary<FuncGenModel.FuncGenState, ValidCommandsList> { }


    /// <summary>
    /// List of valid commands for a certain funcgen state
    /// </summary>
    public class ValidCommandsList : List<FuncGenModel.FuncGenCommand> { }



}
