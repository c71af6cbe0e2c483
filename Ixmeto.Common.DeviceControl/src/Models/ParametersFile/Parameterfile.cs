/*
 * Represents an in-memory parameter file: a header, one ParameterBoard per board known to
 * BoardsController, the parameter entries and the group filter list. Each board owns an inclusive
 * index range. Whenever a board's start or end index changes, every entry's SubBoardType is
 * recomputed. An entry made through NewParameterContent also recomputes its own type when its
 * index changes. ViewContent flattens entries and their subindexes into rows for display.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ch.Ixmeto.Common.Databinding;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Parameters;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
  public class Parameterfile 
  {
    public const string GroupFilterAll = "<ALL>";
    public const string GroupFilterUnnamed = "<UNNAMED>";

    public Parameterfile()
    {
      Header = new ParameterHeader();
      // The board set is fixed here at construction, with one board for each entry the controller
      // returns at this point.
      IList<IBoard> subBoardTypes = BoardsController.Instance.GetBoardList();

      Boards = new ObservableCollection<ParameterBoard>(); 
      foreach (var subBoardType in subBoardTypes)
      {
        Boards.Add(NewParameterBoard(subBoardType.Type));  
      }

      ParameterContents = new ParameterContents();
      // Filters start with only the all-groups entry.
      GroupFilters = new List<string>(){GroupFilterAll};

      IsNew = true;
    }

    public ParameterHeader Header { get; set; }
    public ObservableCollection<ParameterBoard> Boards { get; set; }
    public ParameterContents ParameterContents { get; set; }
    public List<string> GroupFilters { get; set; }
    public string Path { get; set; }
    public bool IsNew { get; set; }

    /// <summary>
    /// Builds a new list on each read, with one row per subindex, so an entry with no subindexes
    /// shows no row. A named subindex is appended to the entry name: "Gain" with subindex "X" gives
    /// "Gain (X )".
    /// </summary>
    public IEnumerable<ParameterViewContent> ViewContent
    {
      get
      {
        List<ParameterViewContent> viewContent = new List<ParameterViewContent>();

        if (ParameterContents != null)
        {
          foreach (ParameterContent p in ParameterContents)
          {
            foreach (ParameterSubindex ps in p.Subindexes)
            {
              string name = string.Empty;
              string type = string.Empty;
              string note = string.Empty;
              string group = string.Empty;
              string boardType = string.Empty;
              string accessType = string.Empty;
              uint index = 0;
              uint subindex = 0; 

              name = ps.Name == string.Empty ? p.Name : p.Name + " (" + ps.Name + " )";
              type = ps.Type;
              index = p.Index;
              subindex = ps.Index;
              group = p.Group;
              note = p.Description;
              boardType = p.SubBoardType;
              accessType = $"{ps.AccessType}";
              
              viewContent.Add(new ParameterViewContent
              {
                Index = index,
                Name = name, 
                Note = note, 
                Type = type, 
                SubIndex = subindex,
                Group = group,
                DefaultValue = ps.DefaultValue,
                SubindexDescription = ps.Description,
                Accesstype = accessType,
                BoardType = boardType
              }); 
            }
          }
        }

        return viewContent;
      }
    }

    /// <summary>
    /// Entries that should follow board ranges must be created here, because only this method hooks
    /// their IndexChanged handler.
    /// </summary>
    public ParameterContent NewParameterContent()
    {
      ParameterContent pc = new ParameterContent();
      pc.IndexChanged += ParameterContentIndexChanged;
      return pc;
    }

    /// <summary>
    /// Resets the type to "None", then tests each board type in controller order; every matching
    /// range overwrites the previous one, so the last matching type wins.
    /// </summary>
    private void ParameterContentIndexChanged(object sender, IndexChangedArgs args)
    {
      args.ParameterContent.SubBoardType = "None";

      foreach (string subBoardType in BoardsController.Instance.GetBoardTypeList())
      {
        AdaptBoardType(args.ParameterContent, subBoardType);
      }
    }

    private ParameterBoard NewParameterBoard(string subBoardType)
    {
      ParameterBoard pb = new ParameterBoard { SubBoardType = subBoardType };
      pb.IndexChanged += ParameterBoardIndexChanged;
      return pb;
    }

    private void ParameterBoardIndexChanged(object sender, IndexChangedArgs args)
    {
      AdaptAcsBoardTypes();
    }

    /// <summary>
    /// Repeats the same reset and range check for every entry, because one moved board boundary can
    /// change the type of any entry.
    /// </summary>
    private void AdaptAcsBoardTypes()
    {
      IList<string> boardTypes = BoardsController.Instance.GetBoardTypeList();

      foreach (ParameterContent parameterContent in ParameterContents)
      {
        parameterContent.SubBoardType = "None";

        foreach (string subBoardType in boardTypes)
        {
          AdaptBoardType(parameterContent, subBoardType);
        }
      }
    }

    private void AdaptBoardType(ParameterContent parameterContent, string subBoardType)
    { 
      // A board whose type is missing from the controller's type list is never consulted, and a
      // type with no board leaves the entry unchanged.
      ParameterBoard board = Boards.FirstOrDefault(board => board.SubBoardType == subBoardType);
      if(board != null)
      {
        if(parameterContent.Index >= board.StartIndex && parameterContent.Index <= board.EndIndex)
        {
          parameterContent.SubBoardType = subBoardType;
        }
      }
    }

    /// <summary>
    /// Displays as "Name &lt;Version&gt;", e.g. "Pump &lt;3&gt;", and is empty when either part is
    /// missing.
    /// </summary>
    public override string ToString()
    {
      if (string.IsNullOrEmpty(Header.Name) || string.IsNullOrEmpty(Header.Version))
      {
        return string.Empty;
      }
      return Header.Name + " <" + Header.Version + ">";
    }

    /// <summary>
    /// Numbers the entries 1, 2, 3 in list order, overwriting any earlier numbers.
    /// </summary>
    public void RenumberContent()
    {
      int number = 0;
      foreach(ParameterContent item in ParameterContents)
      {
        item.Number = ++number;
      }
    }

    public string IndexToSubBoardType(ushort index)
    {
      // Returns "None" when no board range contains the index.
      string result = "None";
      foreach (ParameterBoard board in Boards)
      {
        // Both bounds are inclusive here: with the range 100 to 200, index 100 and 150 give the
        // board type. The first matching board wins.
        if (index <= board.EndIndex && index >= board.StartIndex)
        {
          result = board.SubBoardType;
          break;
        }
      }

      return result; 
    }

    /// <summary>
    /// Maps each board type to its version; if two boards share a type, the later board's version
    /// is kept.
    /// </summary>
    public Dictionary<string, string> BoardsVersion
    {
      get 
      {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (ParameterBoard board in Boards)
        {
          result[board.SubBoardType] = board.Version;
        }

        return result; 
      }
    }

    /// <summary>
    /// Updates only the first board of that type; an unknown type changes nothing.
    /// </summary>
    public void SetBoardVersion(string boardType, string version)
    {
      foreach (ParameterBoard parameterBoard in Boards)
      {
        if(parameterBoard.SubBoardType == boardType)
        {
          parameterBoard.Version = version;              
          return;
        }
      }
    }
  }
}
