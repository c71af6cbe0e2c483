/*
 * Keeps a list of grid file models, creates numbered new ones with a default header, and passes
 * each member's dirty-flag notifications on through one collection-level event. The forwarding
 * handler is attached to an item when an Add change is raised. It is detached, and the item's
 * dirty flag cleared, when a Remove change is raised. Disposing does the same clear-and-detach for
 * the remaining items, so listeners on this collection stop getting member notifications. The
 * new-file counter is static, so every instance in the process shares one numbering.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System;
using Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public class GridfileModelObservableCollection : ObservableCollection<GridfileModel>, IDisposable
    {
        #region Member variables

        /// <summary>
        /// Static, so the count runs across all instances; CreateNew increments it before use, so
        /// the first name gets 001.
        /// </summary>
        private static uint _newGridFileCounter;
        private bool _disposed;

        #endregion

        #region Constructors / Destructor

        public GridfileModelObservableCollection(string fileSuffix)
        {
            FileSuffix = fileSuffix;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new grid file.
        /// </summary>
        /// <param name="deviceType">The device type written into the default header.</param>
        /// <returns>The new created grid file</returns>
        public GridfileModel CreateNew(string deviceType)
        {
            _newGridFileCounter++;
            
            // For the third call with suffix "x" this gives "Gridfile003.xgrf"; D3 pads to at
            // least three digits, so the thousandth file becomes "Gridfile1000.xgrf".
            string fileName = string.Format("Gridfile{0:D3}.{1}grf", _newGridFileCounter, FileSuffix);

            GridfileModel newGridfile = new GridfileModel
            {
                Name = fileName,
                Path = fileName,
                Header = string.Format(Translator.DefaultGridFileHeader, deviceType),
                Version = "N/A",
                FileSuffix = this.FileSuffix,
                IsNew = true,
                Changed = false
            };
            
            // Adding raises OnCollectionChanged, which attaches the dirty-flag forwarding handler
            // to the new model.
            this.Add(newGridfile);
            return newGridfile;
        }

        #endregion

        #region Properties

        private string FileSuffix { get; set; }

        #endregion

        #region Events

        public event DirtyFlagHasChangedDelegate? OnDirtyFlagChangedEvent;

        #endregion
        
     

        #region Event handling
        
        private void DirtyFlagChangedHandler(string dirtyFlagContent)
        {
            OnDirtyFlagChangedEvent?.Invoke(dirtyFlagContent);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The base call runs first, so collection listeners are notified before item handlers
            // are attached or detached.
            base.OnCollectionChanged(e);
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                {
                    System.Collections.IList? newVals = e.NewItems;
                    if (newVals != null)
                    {
                        foreach (var item in newVals)
                        {
                            GridfileModel? gridfileModel = item as GridfileModel;
                            if (gridfileModel != null)
                            {
                                gridfileModel.OnDirtyFlagChangedEvent += DirtyFlagChangedHandler;
                            }
                        }
                    }

                    break;
                }
                case NotifyCollectionChangedAction.Remove:
                {
                    System.Collections.IList? oldVals = e.OldItems;
                    if (oldVals != null)
                    {
                        foreach (var item in oldVals)
                        {
                            GridfileModel? gridfileModel = item as GridfileModel;
                            if (gridfileModel != null)
                            {
                                // The flag is cleared before the handler is detached, so a removed
                                // model leaves with an empty dirty flag.
                                gridfileModel.DirtyFlag = string.Empty;
                                gridfileModel.OnDirtyFlagChangedEvent -= DirtyFlagChangedHandler;
                            }
                        }
                    }

                    break;
                }
            }
        }

        private void ReleaseEvents()
        {
            foreach (var gridfileModel in this)
            {
                gridfileModel.DirtyFlag = string.Empty;
                gridfileModel.OnDirtyFlagChangedEvent -= DirtyFlagChangedHandler;
            }
        }
        #endregion


        #region IDisposable membes

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Runs only on explicit disposal, because from the finalizer the items may
                    // already be finalized, so their handlers are left alone.
                    ReleaseEvents();
                }

                _disposed = true;
            }
        }

        ~GridfileModelObservableCollection()
        {
            Dispose(false);
        }
        #endregion
    }
}
