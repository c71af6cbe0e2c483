/*
 * Named list of SequenceInfoItem entries, built by SequenceInfoItemDict.GetValuesList.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    [Description("List all sequences stored on the G5 device")]
    public class SequenceInfoItemList : List<SequenceInfoItem>
    {
    }
}
