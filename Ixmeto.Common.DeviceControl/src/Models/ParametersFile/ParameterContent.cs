/*
 * Models one device parameter for data binding, with its index, name, description, group,
 * sub-board type and a collection of subindexes, raising property-change notices as values change.
 * The subindex collection is watched so that each added subindex gets its validity event hooked
 * and each removed one gets it unhooked. Any change to the collection or to a subindex's validity
 * recomputes IsSubIndexInvalid, and collection changes also reset ParameterType. Dispose unhooks
 * those handlers so the subindexes no longer hold event references back to this object.
 */
using Ch.Ixmeto.Common.Databinding;
using Ixmeto.Common.DeviceControl.Models.Boards;
using Ixmeto.Common.DeviceControl.Models.Parameters;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
    /// <summary>
    /// defines the parameters for a Ixmeto device
    /// </summary>
    public class ParameterContent : BasicViewModel, IDisposable
    {
        #region Constructor

        /// <summary>
        /// Setting SubBoardType here goes through its setter, so SubBoardName is also filled from
        /// the BoardsController lookup for "None".
        /// </summary>
        public ParameterContent()
        {
            ParameterType =string.Empty;
            Subindexes = new ObservableCollection<ParameterSubindex>();
            Subindexes.CollectionChanged += SubindexesCollectionChanged;
            ParameterAccessType="UNKNOWN";
            SubBoardType = "None";
            Group =string.Empty;
            Name =string.Empty;
            Description =string.Empty;
        }

        /// <summary>
        /// Copies every field except Number, which keeps its default of 0, and clones each subindex
        /// rather than sharing it with the source.
        /// </summary>
        public ParameterContent(ParameterContent other)
        {
            ParameterType = other.ParameterType;
            Index = other.Index;
            Name = other.Name;
            Description = other.Description;
            Group = other.Group;
            ParameterAccessType = other.ParameterAccessType;
            SubBoardType = other.SubBoardType;
            Subindexes = new ObservableCollection<ParameterSubindex>();
            foreach (var otherSubIndex in other.Subindexes)
            {
                var clonedSubIndex = (ParameterSubindex)otherSubIndex.Clone();
                // Clones are hooked by hand because the collection handler is attached only after
                // this loop.
                clonedSubIndex.SubIndexValidityChanged += SubIndexValidityChangedHandler;
                Subindexes.Add(clonedSubIndex);
            }
            // Computes IsSubIndexInvalid once from the cloned subindexes, since adding them raised
            // no collection events.
            SubIndexValidityChangedHandler();
            // Attached last so the adds above neither hook the clones twice nor overwrite the
            // copied ParameterType.
            Subindexes.CollectionChanged += SubindexesCollectionChanged;
        }
        #endregion

        #region properties
        private string _subBoardType;
        private string _subBoardName;
        private uint _index;
        private string _parameterType;        
        private string _group;
        private int _number;
        private string _name;
        private string _description;
        private bool _hasInvalidSubIndex;

        /// <summary>
        /// More than one subindex gives "Record"; zero or one gives "Var".
        /// </summary>
        private void SubindexesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ParameterType = Subindexes.Count > 1 ? "Record" : "Var";

            if(e.NewItems != null)
            {
                foreach (var newItem in e.NewItems)
                {
                    var parameterSubindex = (ParameterSubindex)newItem;
                    parameterSubindex.SubIndexValidityChanged += SubIndexValidityChangedHandler;
                }
            }
            if(e.OldItems != null)
            {
                foreach (var oldItem in e.OldItems)
                {
                    var parameterSubindex = (ParameterSubindex)oldItem;
                    parameterSubindex.SubIndexValidityChanged -= SubIndexValidityChangedHandler;
                }
            }

            //Needs to be called as a sub index is added the first time to mark the parameter invalid
            SubIndexValidityChangedHandler();
           
        }
        /// <summary>
        /// Sets IsSubIndexInvalid to true when at least one subindex has HasErrors; for example,
        /// flags false, true, false give true. An empty collection gives false.
        /// </summary>
        private void SubIndexValidityChangedHandler()
        {
            bool noneValid = false;

            foreach (var item in Subindexes)
            {
                noneValid |= item.HasErrors;
            }

            IsSubIndexInvalid = noneValid;
        }


        /// <summary>
        /// Unlike the other properties, the setter raises PropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public bool IsSubIndexInvalid
        {
            get => _hasInvalidSubIndex;
            set
            {
                _hasInvalidSubIndex = value;
                OnPropertyChanged("IsSubIndexInvalid");
            }
        }

        public string ParameterType
        {
            get => _parameterType;
            set
            {
                if (value != _parameterType)
                {
                    _parameterType = value;
                    OnPropertyChanged("ParameterType");
                }
            }
        }


        /// <summary>
        /// Changing the type also refreshes SubBoardName through BoardsController, and nothing
        /// happens when the same value is set again.
        /// </summary>
        public string SubBoardType
        {
            get => _subBoardType;
            set
            {
                if (value != _subBoardType)
                {
                    _subBoardType = value;
                    
                    // sets the device name connected to the SubBoardType
                    SubBoardName = BoardsController.Instance.Name(value);
                    OnPropertyChanged("SubBoardType"); // again after SubBoardName because otherwise name doesn't refresh
                }
            }
        }
        /// <summary>
        /// Assigns the type without the BoardsController lookup or the equality check, so
        /// SubBoardName keeps its old value and the notification is always raised.
        /// </summary>
        public void SetSubBoardType(string subBoardType)
        {
            _subBoardType = subBoardType;
            OnPropertyChanged("SubBoardType");
        }

        /// <summary>
        /// The value must not be null, because Equals is called on it.
        /// </summary>
        public string SubBoardName
        {
            get => _subBoardName;
            set
            {
                if (!value.Equals(_subBoardName))
                {
                    _subBoardName = value;
                    OnPropertyChanged("SubBoardName");
                }
            }
        }

        /// <summary>
        /// A real change raises PropertyChanged first and then IndexChanged, passing the current
        /// SubBoardType and this instance.
        /// </summary>
        public uint Index
        {
            get => _index;
            set
            {
                if (value != _index)
                {
                    _index = value;
                    OnPropertyChanged("Index");
                    OnIndexChanged(new IndexChangedArgs(SubBoardType, this));
                }
            }
        }
            
        public int Number
        {
            get => _number;
            set
            {
                if (value != _number)
                {
                    _number = value;
                    OnPropertyChanged("Number");
                }
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get => _description;
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public string Group
        {
            get => _group;
            set
            {
                if (value != _group)
                {
                    _group = value;
                    OnPropertyChanged("Group");
                }
            }
        }

        public event IndexChanged IndexChanged;
        /// <summary>
        /// Reads the delegate into a local once, so a handler removed between the null check and
        /// the call cannot leave a null reference to invoke.
        /// </summary>
        private void OnIndexChanged(IndexChangedArgs args)
        {
            var tmp = IndexChanged;
            tmp?.Invoke(this, args);
        }

        /// <summary>
        /// Auto-property with no change notification, so bound views are not told when it is
        /// reassigned.
        /// </summary>
        public string ParameterAccessType { get; set; }

        /// <summary>
        /// Only the constructors assign the collection, and callers change its contents, which
        /// triggers SubindexesCollectionChanged.
        /// </summary>
        public ObservableCollection<ParameterSubindex> Subindexes { get; private set; }

        #endregion


        #region IDisposable implemenation

        private bool _disposed;

        /// <summary>
        /// Suppresses finalization because the handlers have already been unhooked, so the
        /// finalizer has nothing left to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing. Handlers are removed only when
        /// disposing is true, which means the call came from Dispose rather than the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    if (Subindexes != null)
                    {
                        Subindexes.CollectionChanged -= SubindexesCollectionChanged;
                        foreach (var item in Subindexes)
                        {
                            item.SubIndexValidityChanged -= SubIndexValidityChangedHandler;
                        }
                    }
                }

                this._disposed = true;
            }
        }

        /// <summary>
        /// Calls Dispose(false), which only sets the disposed flag and leaves the event handlers as
        /// they are.
        /// </summary>
        ~ParameterContent()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        #endregion

    }
}
