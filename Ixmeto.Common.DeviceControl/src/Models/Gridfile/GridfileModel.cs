/*
 * Holds the in-memory state of one grid file: a varfile per board type, its parameter files, the
 * list of grid items with their group filters, and header data, path and culture. Loading and
 * saving go through a GridfileXmlSerializer bound to this instance, and a load sets Initialized,
 * ErrorMessage and Changed from its results. Changed drives DirtyFlag, which raises both
 * PropertyChanged and OnDirtyFlagChangedEvent when its text changes. For the item views,
 * UpdateGroupFilters builds the group list from Objects, then FilterVariablesByGroup and
 * FilterVariablesByName rebuild FilteredObjects from Objects using CurrentGroupFilter and a name
 * fragment.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

using Ch.Ixmeto.Common;
using Ch.Ixmeto.Common.Annotations;
using Ch.Ixmeto.Common.Databinding;
using Ixmeto.Common.Logging;

using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.ParametersFile;
using Ixmeto.Common.DeviceControl.Models.VariableFiles;
using Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public class GridfileModel : BasicViewModel, ICloneable, IHeader
    {
        /// <summary>
        /// Raised with the new flag text, " *" or empty, whenever DirtyFlag actually changes.
        /// </summary>
        public event DirtyFlagHasChangedDelegate OnDirtyFlagChangedEvent;

        #region filter declaration
        /// <summary>
        /// Sentinel filter names that FilterVariablesByGroup checks before real group names, so a
        /// group literally named like one of these is treated as that sentinel.
        /// </summary>
        public const string GroupFilterAll = "<ALL>";
        public const string GroupFilterDuplicates = "<DUPL.ERR>";
        public const string GroupFilterUnnamed = "<UNNAMED>";
        #endregion

        #region members
        /// <summary>
        /// Filled by the serializer in Initialize through an out argument; exposed read-only by
        /// ErrorMessage.
        /// </summary>
        private string _errorMessage;
        
        private bool _changed;
        private string _dirtyFlag;
        #endregion

        #region constructor
        /// <summary>
        /// Sets up an empty model: one empty varfile per board type known to BoardsController, a
        /// single default Parameterfile, no items, and the "&lt;ALL&gt;" filter selected.
        /// </summary>
        public GridfileModel()
        {
            _errorMessage = string.Empty;
            Date = DateTime.Now;

            Varfiles = new Dictionary<string, Varfile>();
            foreach (var type in BoardsController.Instance.GetBoardTypeList())
            {
                Varfiles[type] = Varfile.EmptyVarFile(type);
            }

            Parameterfiles = new List<Parameterfile>(1) {new Parameterfile()};
            VarfileVersions = new Dictionary<string, string>();

            Objects = new List<GridfileItem>();
            FilteredObjects = new List<GridfileItem>();

            GroupFilters = new List<string> {GroupFilterAll};
            CurrentGroupFilter = GroupFilters.First();

            Version = Translator.NotAvailable;
            // The serializer keeps a reference to this model; Load and Save both go through it.
            GridfileXmlSerializer = new GridfileXmlSerializer(this);

            FileCultureInfo = LocalizationSettingsBase.AppCultureInfo;

            Header = "";
            Path = "";
            FileSuffix = string.Empty;
        }

        /// <summary>
        /// Builds the empty model first, then sets Path and FileSuffix, and then reads the file, in
        /// that order.
        /// </summary>
        public GridfileModel(string filePath)
            : this()
        {
            ValidatePath(filePath);
            Initialize(filePath);
        }

        /// <summary>
        /// Stores the path, with null becoming empty, and sets FileSuffix to the text after the
        /// last dot, e.g. "grid.v2.xml" gives "xml"; a path without a dot leaves FileSuffix as it
        /// was.
        /// </summary>
        private void ValidatePath(string filePath)
        {
            Path = filePath ?? "";
            if (!string.IsNullOrEmpty(Path))
            {
                var temp = Path.Split('.');
                if (temp.Length > 1)
                {
                    FileSuffix = temp[temp.Length - 1]; ;
                }
            }
        }

        /// <summary>
        /// Same steps as the path constructor, for an existing instance; the collections built in
        /// the constructor are not reset here.
        /// </summary>
        public void Load(string filePath)
        {
            ValidatePath(filePath);
            Initialize(filePath);
        }
        #endregion

        #region properties
        public string Name { get; set; }

        public string Path { get; set; }

        public string Header { get; set; }

        public string Version { get; set; }

        public DateTime Date { get; set; }
       
        public bool IsNew { get; set; }

        /// <summary>
        /// Each set updates DirtyFlag, and PropertyChanged for Changed is raised on every set, even
        /// when the value is the same.
        /// </summary>
        public bool Changed
        {
            get
            { 
                return _changed;
            }
            set
            {
                _changed = value;
                if (_changed)
                {
                    DirtyFlag = " *";
                }
                else
                {
                    DirtyFlag = string.Empty;
                }
                OnPropertyChanged(() => Changed);
            }
        }

        /// <summary>
        /// Raises PropertyChanged and OnDirtyFlagChangedEvent only when the text differs from the
        /// stored one or nothing was stored yet, so setting Changed to true twice notifies
        /// listeners only once.
        /// </summary>
        public string DirtyFlag
        {
            get
            {
                return _dirtyFlag;
            }
            set
            {
                if (_dirtyFlag?.Equals(value) == false || _dirtyFlag == null)
                {
                    _dirtyFlag = value; 
                    OnPropertyChanged(() => DirtyFlag);
                    OnDirtyFlagChangedEvent?.Invoke(_dirtyFlag);
                }
            }
        }

        public string FileSuffix { get; set; }

        /// <summary>
        /// Keyed by board type; the constructor gives each board type an empty varfile, and
        /// SetVarFile may replace an entry, null included.
        /// </summary>
        public Dictionary<string, Varfile> Varfiles { get; private set; }

        public Dictionary<string, string> VarfileVersions { get; set; }

        public List<Parameterfile> Parameterfiles { get; private set; }

        public List<GridfileItem> Objects { get; private set; }

        /// <summary>
        /// FilterVariablesByGroup clears the current list before assigning a new one, so a
        /// reference held from before is left empty.
        /// </summary>
        public List<GridfileItem> FilteredObjects { get; set; }

        public List<string> GroupFilters { get; private set; }

        
        /// <summary>
        /// Compared with the filter constants and with item groups in FilterVariablesByGroup;
        /// UpdateGroupFilters moves it to the first sorted entry when it is no longer in the list.
        /// </summary>
        public string CurrentGroupFilter { get; set; }

        public GridfileXmlSerializer GridfileXmlSerializer { get; private set; }

        /// <summary>
        /// The serializer's Load result from the last Initialize.
        /// </summary>
        public bool Initialized { get; private set; }

        public CultureInfo FileCultureInfo { get; set; }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }

        public string GridFileDetailsString
        {
            get
            {
                return string.Format("{0}, Date: {1}, Header: {2}", Path.ToString(LocalizationSettingsBase.AppCultureInfo), Date.ToString(LocalizationSettingsBase.AppCultureInfo), Header.ToString(LocalizationSettingsBase.AppCultureInfo));
            }
        }

        /// <summary>
        /// Lists one "name: version" entry per board type, each followed by a tab. A version shows
        /// as "V" plus the varfile header version only when Objects holds at least one Variable
        /// item of that type and the varfile has a header; otherwise Translator.NotAvailable is
        /// shown.
        /// </summary>
        public string VarfileVersionsString
        {
            get
            {
                Dictionary<string, bool> dictionary = ContainsEntryOfType();
                StringBuilder builder = new StringBuilder();
                foreach(var key in dictionary.Keys)
                {
                    
                    string version = Translator.NotAvailable;
                    if (dictionary.ContainsKey(key) && dictionary[key] && Varfiles != null && Varfiles.ContainsKey(key) && Varfiles[key].VariableHeader != null)
                    {
                        version = "V" + Varfiles[key].VariableHeader.Version;
                    }

                    string name = BoardsController.Instance.Name(key);
                    builder.Append($"{name}: {version}\t");
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Uses only the first parameter file. For each board known to BoardsController it shows
        /// the version of the parameter-file board whose SubBoardType equals that board's Name, or
        /// "N/A"; with no parameter file the result is an empty string.
        /// </summary>
        public string ParfileVersionsString
        {
            get
            {
                Parameterfile paramfile = null;
                if (Parameterfiles != null)
                {
                    paramfile = Parameterfiles.FirstOrDefault();
                }
                StringBuilder builder = new StringBuilder();

                IList<IBoard> boards = BoardsController.Instance.GetBoardList();
                if (paramfile != null)
                {
                    // Boards whose SubBoardType is "None" are skipped; any two other boards with
                    // the same SubBoardType make ToDictionary throw.
                    var dictionary = paramfile.Boards.Where(board => board.SubBoardType != "None").Select(board => new { Key = board.SubBoardType, Value = board.Version }).ToDictionary(o => o.Key, o => o.Value);
                    foreach (var board in boards)
                    {
                        string version = "N/A";
                        if (dictionary.ContainsKey(board.Name) && !string.IsNullOrEmpty(dictionary[board.Name]))
                        {
                            version = dictionary[board.Name];
                        }
                        builder.Append($"{board.Name}: {version}\t");
                    }
                }
                return builder.ToString();
            }
        }

        /// <summary>
        /// Maps each board type to whether Objects holds a Variable item of that sub-board type. On
        /// an exception, such as a board type listed twice, the error is logged and the entries
        /// added so far are returned.
        /// </summary>
        private Dictionary<string, bool> ContainsEntryOfType()
        {
            IList<string> list = BoardsController.Instance.GetBoardTypeList();
            var dict = new Dictionary<string, bool>();
            try
            {
                foreach (var boardType in list)
                {
                    int count = Objects.Count(variable => variable.SubBoardType == boardType && variable.Type == GridfileItem.GridfileItemType.Variable);
                    dict.Add(boardType, count > 0);
                }                
            }
            catch (Exception ex)
            {
                Log.LogError("enumerating through objects had exception " + ex);
            }
            return dict;
        }
        #endregion

        #region methods 
        /// <summary>
        /// Reads the version stored through AddVarfileVersion, or Translator.NotAvailable for an
        /// unknown type; subBoardType must not be null, because Dictionary.ContainsKey throws on a
        /// null key.
        /// </summary>
        public string GetSubBoardTypeVersion(string subBoardType)
        {
            string subBoardTypeVersion = Translator.NotAvailable;
            if (VarfileVersions != null)
            {
                if (VarfileVersions.ContainsKey(subBoardType))
                {
                    subBoardTypeVersion = VarfileVersions[subBoardType];
                }
            }
            return subBoardTypeVersion;
        }

        /// <summary>
        /// The varfile is stored under the given key, but its version is recorded under the
        /// varfile's own SubBoardType; a null varfile, or one without a header, is stored without
        /// touching the versions.
        /// </summary>
        public void SetVarFile(string subBoardType, Varfile varfile)
        {
            Varfiles[subBoardType] = varfile;
            if (varfile != null && varfile.VariableHeader != null)
            {
                AddVarfileVersion(varfile.SubBoardType, varfile.VariableHeader.Version);
            }
        }

        /// <summary>
        /// Inserts the version for the type or overwrites the existing one; null is stored as an
        /// empty string.
        /// </summary>
        public void AddVarfileVersion(string subBoardType, [CanBeNull]string version)
        {
            if (version == null)
            {
                version = string.Empty;
            }
            if (!VarfileVersions.ContainsKey(subBoardType))
            {
                VarfileVersions.Add(subBoardType, version);
            }
            else
            {
                VarfileVersions[subBoardType] = version;
            }
        }

        /// <summary>
        /// Shallow copy: the clone shares the same dictionaries, lists, serializer (still bound to
        /// this instance) and event handlers.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Filter variables depending on Group
        /// </summary>
        public void FilterVariablesByGroup()
        {
            // Each branch builds a new list from all of Objects, not from the filtered view in
            // place before the call.
            FilteredObjects.Clear();
            switch (CurrentGroupFilter)
            {
                case GroupFilterAll:
                    FilteredObjects = Objects.ToList();
                    return;

                case GroupFilterUnnamed:
                    // Items whose group is null or empty.
                    FilteredObjects = Objects.Where(variable => string.IsNullOrEmpty(variable.Group)).ToList();
                    return;

                case GroupFilterDuplicates:
                    FilteredObjects = Objects.Where(variable => variable.State == GridfileItem.EState.Duplicate).ToList();
                    return;

                default:
                    // Exact, case-sensitive match on the group name.
                    FilteredObjects = Objects.Where(variable => variable.Group == CurrentGroupFilter).ToList();
                    return;
            }
        }

        /// <summary>
        /// Filter variables depending on user input
        /// </summary>
        public bool FilterVariablesByName(string text)
        {
            // Returns whether any item is left; the name test is a case-insensitive substring
            // match within the current group, and each item's Name must be non-null.
            if (String.IsNullOrEmpty(text))
            {
                FilteredObjects = Objects.ToList();
                //still filter by group
                FilterVariablesByGroup();
            }
            else
            {
                FilterVariablesByGroup();
                FilteredObjects = FilteredObjects.Where(variable => variable.Name.IndexOf(text, StringComparison.InvariantCultureIgnoreCase) != -1).ToList();
            }

            return FilteredObjects.Any();
        }

        /// <summary>
        /// Resets only the items in the current filtered view to Ok; items hidden by the filter
        /// keep their state.
        /// </summary>
        public void ClearVariableErrors()
        {
            foreach (var variable in FilteredObjects)
            {
                variable.State = GridfileItem.EState.Ok;
            }
        }
        #endregion

        #region private methods
        private void Initialize (string filePath)
        {
            
            bool changed;
            // The serializer fills ErrorMessage and reports whether the file changed while
            // loading; assigning Changed then updates DirtyFlag and notifies listeners.
            Initialized = GridfileXmlSerializer.Load(filePath, out _errorMessage, out changed);
            Changed = changed;
        }

        /// <summary>
        /// Rebuilds the filter list from Objects. "&lt;ALL&gt;" is always present,
        /// "&lt;DUPL.ERR&gt;" is added once if any item is a duplicate, "&lt;UNNAMED&gt;" once for
        /// items with a null or empty group, and each other distinct group once.
        /// </summary>
        public void UpdateGroupFilters()
        {
            // The old list is cleared before a new one is assigned, so a reference held from
            // before is left empty.
            GroupFilters.Clear();
            GroupFilters = new List<string> { GroupFilterAll };

            foreach (var gridfileItem in Objects)
            {
                // Checked before the group test, so a duplicate item still adds its own group.
                if (gridfileItem.State == GridfileItem.EState.Duplicate && !GroupFilters.Contains(GroupFilterDuplicates))
                {
                    GroupFilters.Add(GroupFilterDuplicates);
                }

                if (!GroupFilters.Contains(gridfileItem.Group))
                {
                    if (IsUnnamedGroup(gridfileItem))
                    {
                        if (!GroupFilters.Contains(GroupFilterUnnamed))
                        {
                            GroupFilters.Add(GroupFilterUnnamed);
                        }
                    }
                    else
                    {
                        GroupFilters.Add(gridfileItem.Group);
                    }
                }
            }
            // The sort decides which entry comes first, and that entry is the fallback below.
            GroupFilters.Sort();

            if (!GroupFilters.Contains(CurrentGroupFilter))
            {
                CurrentGroupFilter = GroupFilters.First();
            }
        }

        private static bool IsUnnamedGroup(GridfileItem gridfileItem)
        {
            return String.IsNullOrEmpty(gridfileItem.Group);
        }

        /// <summary>
        /// A null or empty filePath saves to Path; the serializer's result is returned.
        /// </summary>
        public bool Save(string filePath)
        {
            var usedFilePath = String.IsNullOrEmpty(filePath) ? Path : filePath; ;
            return GridfileXmlSerializer.Save(usedFilePath);
        }
        #endregion

        private static readonly ILogging Log = new LoggingProvider().GetLogger("Ixmeto.Common.DeviceControl");
    }
}
