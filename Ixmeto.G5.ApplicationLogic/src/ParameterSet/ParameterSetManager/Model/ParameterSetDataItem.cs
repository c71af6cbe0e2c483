/*
 * Holds the data of one parameter set as a bindable item, and raises a property-changed
 * notification when a property is set. Most setters pass the property expression, the backing
 * field and the new value, each by ref, to NotifyAndSetValueWhenPropertyChanged from the base
 * class. AutoLoad is the exception: its setter compares the values itself, and on a change it also
 * raises OnParameterSetAutoLoadSelectedEvent with the item as the argument. A subscriber can use
 * that event to react when the auto-load choice of one set changes.
 */
using System;
using System.Linq.Expressions;
using Ixmeto.Common.Databinding;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.ParameterSet.ParameterSetManager.Model
{
    /// <summary>
    /// Represents a device parameter set dataitem
    /// </summary>
    public class ParameterSetDataItem : BaseNotifyPropertyChanged, IParameterSetDataItem
    {
        #region Private variables

        /// <summary>
        /// Belongs to IParameterSetDataItem rather than to the parameter set information, and is
        /// set apart from the other fields through the CurrentlyLoaded property.
        /// </summary>
        private bool _currentlyLoaded;

        //variables of IParameterSetInformation
        private ushort _setId;
        /// <summary>
        /// Backs the Id property, even though the field has a different name.
        /// </summary>
        private string _name;
        /// <summary>
        /// Stored on its own and not derived from _timeStamp in this class; a caller must set both
        /// if they are to agree.
        /// </summary>
        private DateTime _lastEditedParameterSetDate;
        private UserLevelType _storeUserLevel;
        private UserLevelType _loadUserLevel;
        /// <summary>
        /// Changed only through the AutoLoad setter, which is also the only place that raises the
        /// auto-load event.
        /// </summary>
        private bool _autoLoad;
        private bool _restartRequired;
        /// <summary>
        /// Independent of _autoLoad; setting one property never changes the other.
        /// </summary>
        private bool _isAutoLoadEnabled;
        private ushort _numberOfParameters;
        private ushort _userVersion;
        private Version _objectDirectoryVersion;
        private Version _version;
        private ulong _timeStamp;

        #endregion

        #region Implementation of IParameterSetDataItem

        /// <summary>
        /// Triggers an event to whom it might concern if the autoload selection changes
        /// </summary>
        public event ParameterSetAutoLoadSelectedDelegate OnParameterSetAutoLoadSelectedEvent;

        /// <summary>
        /// Indicates if the device is currently setup with this parameter set data item.
        /// </summary>
        public bool CurrentlyLoaded
        {
            get => _currentlyLoaded;
            // The lambda gives the base method the property name for the notification, and the
            // field is passed by ref so that the base method can write to it.
            set => NotifyAndSetValueWhenPropertyChanged(() => CurrentlyLoaded, ref _currentlyLoaded, ref value);
        }

        #endregion

        #region Implementation of IParameterSetInformation

        /// <inheritdoc cref="IParameterSetInformation"/>
        public ushort Id
        {
            get => _setId;
            set => NotifyAndSetValueWhenPropertyChanged(() => Id, ref _setId, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public Version ParameterSetVersion
        {
            get => _version;
            set => NotifyAndSetValueWhenPropertyChanged(() => ParameterSetVersion, ref _version, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public Version ObjectDirectoryVersion
        {
            get => _objectDirectoryVersion;
            set => NotifyAndSetValueWhenPropertyChanged(() => ObjectDirectoryVersion, ref _objectDirectoryVersion, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public ushort UserVersion
        {
            get => _userVersion;
            set => NotifyAndSetValueWhenPropertyChanged(() => UserVersion, ref _userVersion, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public string Name
        {
            get => _name;
            set => NotifyAndSetValueWhenPropertyChanged(() => Name, ref _name, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public ulong TimeStamp
        {
            get => _timeStamp;
            // Setting TimeStamp does not update LastEditedParameterSetDate; the two properties are
            // set separately.
            set => NotifyAndSetValueWhenPropertyChanged(() => TimeStamp, ref _timeStamp, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public DateTime LastEditedParameterSetDate
        {
            get => _lastEditedParameterSetDate;
            set => NotifyAndSetValueWhenPropertyChanged(() => LastEditedParameterSetDate, ref _lastEditedParameterSetDate, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public UserLevelType StoreUserLevel
        {
            get => _storeUserLevel;
            set => NotifyAndSetValueWhenPropertyChanged(() => StoreUserLevel, ref _storeUserLevel, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public ushort NumberOfParameters
        {
            get => _numberOfParameters;
            set => NotifyAndSetValueWhenPropertyChanged(() => NumberOfParameters, ref _numberOfParameters, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public UserLevelType LoadUserLevel
        {
            get => _loadUserLevel;
            set => NotifyAndSetValueWhenPropertyChanged(() => LoadUserLevel, ref _loadUserLevel, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public bool IsAutoLoadEnabled
        {
            get => _isAutoLoadEnabled;
            // Uses the shared helper, so changing it raises only a property-changed notification
            // and never the auto-load event.
            set => NotifyAndSetValueWhenPropertyChanged(() => IsAutoLoadEnabled, ref _isAutoLoadEnabled, ref value);
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public bool AutoLoad
        {
            get => _autoLoad;
            set
            {
                // Setting the value it already holds does nothing: no notification and no event.
                // For example, assigning true twice raises the event once.
                if (_autoLoad != value)
                {
                    // The field is written before the notifications, so handlers that read
                    // AutoLoad see the new value.
                    _autoLoad = value;

                    // Uses the nameof form instead of the expression helper, because this setter
                    // does its own comparison and adds the event call after it.
                    OnPropertyChanged(nameof(AutoLoad));

                    // Runs for both true and false, so subscribers must read AutoLoad on the item
                    // they receive to tell whether it was selected or cleared; the
                    // null-conditional call skips the event when no one is subscribed.
                    OnParameterSetAutoLoadSelectedEvent?.Invoke(this);
                }
            }
        }

        /// <inheritdoc cref="IParameterSetInformation"/>
        public bool RestartRequired
        {
            get => _restartRequired;
            set => NotifyAndSetValueWhenPropertyChanged(() => RestartRequired, ref _restartRequired, ref value);
        }

        #endregion
    }
}
