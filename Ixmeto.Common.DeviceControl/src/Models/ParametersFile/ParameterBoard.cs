/*
 * A bindable description of one sub-board's slice of the parameter index range. Setting
 * SubBoardType also looks up the display name through BoardsController and stores it in
 * SubBoardName. StartIndex and EndIndex raise IndexChanged only when the value really changes,
 * which Parameterfile uses to reassign the sub-board type of every parameter.
 */
using Ch.Ixmeto.Common.Databinding;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Parameters;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
  public class ParameterBoard : BasicViewModel
  {
    private int _endIndex;
    private int _startIndex;
    private string _version;

    private string _subBoardType;
    private string _subBoardName;

    public ParameterBoard()
    {
      Version = string.Empty;
      StartIndex = 0;
      EndIndex = 0;
      SubBoardType = "None";
    }

    public string SubBoardType
    {
      get { return _subBoardType;}
      // The name lookup runs on every set, including the constructor's "None", so
      // BoardsController.Instance must be usable before any board is created.
      set { _subBoardType = value; SubBoardName = BoardsController.Instance.Name(value); OnPropertyChanged("SubBoardType");}
    }

    public string SubBoardName
    {
      get { return _subBoardName; }
      set { _subBoardName = value; OnPropertyChanged(() => SubBoardName);}
    }

    public string Version
    {
      get { return _version; }
      set { _version = value; OnPropertyChanged("Version"); }
    }

    public int StartIndex
    {
      get { return _startIndex; }
      set
      {
        if (value != _startIndex)
        {
          int start = _startIndex;
          _startIndex = value;
          // Passes the board type, the new start and the previous start; assigning the same value
          // raises nothing.
          OnIndexChanged(new IndexChangedArgs(SubBoardType, _startIndex, start));
        }
      }
    }

    public int EndIndex
    {
      get { return _endIndex; }
      set
      {
        if (value != _endIndex)
        {
          int end = _endIndex;
          _endIndex = value;
          OnIndexChanged(new IndexChangedArgs(SubBoardType, _endIndex, end));
        }
      }
    }

    public event IndexChanged IndexChanged;

    private void OnIndexChanged(IndexChangedArgs args)
    {
      IndexChanged?.Invoke(this, args);
    }

  }
}
