using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.ApplicationLogic.BatControl.Interfaces;

namespace Ixmeto.G5.ApplicationLogic.BatControl;
/// <summary>
/// A block contains exactly one action and at least one stop criterion. Step instances are the concrete element representations of blocks.
/// Block implements Interfaces.IBlock and Interfaces.IElementIdentification
/// </summary>
public class Block : IBlock
{
    /// <summary>
    /// Creates a IElementID that contains the PrimaryID
    /// A primary id and a secondary id = 0 
    /// </summary>
    public IElementID ElementID { get; } = new ElementID();

    /// <summary>
    ///  Gets or sets if the block is enabled or has to be ignored.
    /// </summary>
    public bool Enabled { get; set; } = true;

    /// <summary>
    /// Gets or sets the function of the block 
    /// </summary>
    public BlockFunction Function { get; set; }


    /// <summary>
    /// Gets or sets the argument of the block function 
    /// </summary>
    public Dictionary<BlockFunctionArgumentID, double> BlockArgumentValueTable { get; set; } = new Dictionary<BlockFunctionArgumentID, double>();

    /// <summary>
    /// Gets or sets if the ripple is added during the this block
    /// </summary>
    public bool ApplyRipple { get; set; }

    /// <summary>
    /// Gets or sets the list of block actions that are performed during this block
    /// </summary>
    public List<IAction> BlockActions { get; set; } = new List<IAction>();

    /// <summary>
    /// Gets or sets the stop criteria of this block
    /// </summary>
    public List<IOrStopCriterion> OrStopCriteria { get; set; } = new List<IOrStopCriterion>();

    /// <summary>
    /// Adds the block argument value or replaces an existing one.
    /// </summary>
    /// <param name="argumentId">The type of the argument.</param>
    /// <param name="value">The value of the argument.</param>
    public void AddBlockArgumentValue(BlockFunctionArgumentID argumentId, double value)
    {
        // Adding when missing and overwriting otherwise means a key never throws on duplicates;
        // the last value given wins.
        if (!BlockArgumentValueTable.ContainsKey(argumentId))
        {
            BlockArgumentValueTable.Add(argumentId, value);
        }
        else
        {
            BlockArgumentValueTable[argumentId] = value;
        }
    }

    /// <summary>
    /// Adds the block argument value.
    /// </summary>
    /// <param name="argumentValueDictionary">The argument value dictionary.</param>
    /// <exception cref="ArgumentNullException"><paramref name="argumentValueDictionary"/> is <c>null</c>.</exception>
    public void AddBlockArgumentValue(Dictionary<BlockFunctionArgumentID, double> argumentValueDictionary)
    {
        // A null table is rejected before any entry is applied, so the existing values stay
        // unchanged.
        if (argumentValueDictionary == null)
        {
            throw new ArgumentNullException(nameof(argumentValueDictionary), $"{nameof(argumentValueDictionary)}' is null.");
        }
        // Entries go through the single-value overload, so values for keys already present are
        // replaced, not duplicated.
        foreach (KeyValuePair<BlockFunctionArgumentID, double> argumentValue in argumentValueDictionary)
        {
            AddBlockArgumentValue(argumentValue.Key, argumentValue.Value);
        }
    }
}
