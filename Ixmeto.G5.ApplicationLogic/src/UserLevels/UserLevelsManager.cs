/*
 * Tracks the current user level and persists it through a list of level mementos, with at most one
 * per exact runtime type. Every constructor path runs the ISystem constructor, which subscribes to
 * system changes and seeds the basic mementos. The configuration constructor may add a file
 * memento, a manipulation detector and a five-minute timer, and restores the saved selection at
 * once. SaveUserLevels writes a selection to every memento and makes it current. Each timer tick
 * rechecks a Power selection and falls back to Standard, saving and notifying observers, when the
 * check fails or the clock was manipulated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Timers;
using Ch.Ixmeto.Common.Annotations;
using Ch.Ixmeto.Common.Utilities;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.PwdMgr;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;
using IPasswordManager = Ixmeto.Common.PwdMgr.IPasswordManager;
using Timer = System.Timers.Timer;

namespace Ixmeto.G5.ApplicationLogic.UserLevels
{
    /// <summary>
    /// Password checks go through the nested PasswordHandler, created fresh per call, so no
    /// validation state is kept between calls.
    /// </summary>
    public sealed class UserLevelsManager : IUserLevelsManager, IUserLevelSubject, IDisposable
    {
        /// <summary>
        /// Periodic timer that drives OnTimeElapsedHandler; it exists only when a FileLevelsMemento
        /// is configured, so every use is null-conditional.
        /// </summary>
        private readonly Timer _timer;
        /// <summary>
        /// Null outside the file-memento setup, in which case time updates do nothing and
        /// ClockManipulated returns false.
        /// </summary>
        private readonly ManipulationDetector _manipulationDetector;
        /// <summary>
        /// Persistence targets; AddMemento keeps at most one entry per exact runtime type, and
        /// SaveUserLevels writes to each entry.
        /// </summary>
        private readonly List<ILevelsMemento> _levelsMementos;
        /// <summary>
        /// Keyed by the identifier this manager assigns in AttachUserLevelObserver.
        /// </summary>
        private readonly IDictionary<string, IUserLevelObserver> _userLevelObservers = new Dictionary<string, IUserLevelObserver>();
        /// <summary>
        /// Defaults to F.usl under the common application data folder; the configuration
        /// constructor may replace it before the manipulation detector receives it.
        /// </summary>
        private readonly string _applicationFolderPath;
        private UserLevelSelectionDto _currentUserLevelConfiguration;
        private bool _disposed;
        
        private ISystem System { get; set; }

        public UserLevelSelectionDto CurrentUserLevelConfiguration
        {
            get
            {
                // Lazily creates a default Standard selection, so the getter never returns null.
                if (_currentUserLevelConfiguration == null)
                {
                    ResetCurrentLevelSelection();
                }
                return _currentUserLevelConfiguration;
            }
            private set => _currentUserLevelConfiguration = value;
        }
        /// <summary>
        /// These mementos are added after the factory's basic list, and one whose exact type is
        /// already present is ignored.
        /// </summary>
        public UserLevelsManager(ISystem system, IList<ILevelsMemento> levelsMementos) : this(system)
        {
            // An empty list is rejected the same way as null.
            if (levelsMementos == null || levelsMementos.Count == 0)
            {
                throw new ArgumentNullException();
            }
            CheckAndAddMemento(levelsMementos);
           
        }

        /// <summary>
        /// A null wrapper gives a null system, which the chained constructor rejects with
        /// ArgumentNullException.
        /// </summary>
        public UserLevelsManager(ICommonSystemWrapper commonSystemWrapper, IUserLevelsConfiguration userLevelsConfiguration) : this((ISystem)commonSystemWrapper?.CommonSystem)
        {
            if (userLevelsConfiguration == null)
            {
                throw new ArgumentNullException(nameof(userLevelsConfiguration));
            }

            var mementos = userLevelsConfiguration.LevelsMementos;

            if (mementos == null || mementos.Count == 0)
            {
                throw new ArgumentNullException();
            }

            // A null path keeps the default set by the chained constructor.
            if (userLevelsConfiguration.ApplicationFolderPath != null)
            {
                _applicationFolderPath = userLevelsConfiguration.ApplicationFolderPath;
            }

            CheckAndAddMemento(mementos);

            // Exact type match: only a memento whose runtime type is FileLevelsMemento itself
            // enables the detector and timer.
            if (mementos.Any(l => l.GetType() == typeof(FileLevelsMemento)))
            {
                _manipulationDetector = new ManipulationDetector(_applicationFolderPath, new G5PasswordManager());
                _manipulationDetector?.Init();
                // 300000 ms is five minutes; the timer starts only when a Power selection becomes
                // current.
                _timer = new Timer(300000);
                _timer.Elapsed += OnTimeElapsedHandler;
                // Restores the stored selection now, which can start the timer or reset to
                // Standard and save that to every memento.
                CheckLevelSelectionFromFile();
            }
        }

        /// <summary>
        /// Every other constructor chains here first, so the memento list exists before extra
        /// mementos are added to it.
        /// </summary>
        public UserLevelsManager(ISystem system)
        {
            System = system ?? throw new ArgumentNullException(nameof(system));
            System.OnSystemChanged += OnSystemChangedHandler;
            // Copied into a list because further mementos are appended later.
            _levelsMementos = new LevelsMementoFactory().BasicMementoList(System).ToList();
            _applicationFolderPath = SetDefaultApplicationFolderPath();
        }

        /// <summary>
        /// Only observers without an identifier are attached; one that already carries an
        /// identifier is neither added nor updated.
        /// </summary>
        public void AttachUserLevelObserver(IUserLevelObserver userLevelObserver)
        {
            if (userLevelObserver.UserLevelObserverIdentifier == null)
            {
                userLevelObserver.UserLevelObserverIdentifier = new GuidHelper().ToString();

                if (!_userLevelObservers.ContainsKey(userLevelObserver.UserLevelObserverIdentifier))
                {
                    _userLevelObservers.Add(userLevelObserver.UserLevelObserverIdentifier, userLevelObserver);
                }
                // Pushes the current selection at once, so a new observer does not wait for the
                // next change.
                userLevelObserver.UpdateUserLevelInformation(CurrentUserLevelConfiguration);
            }
        }

        public void DetachUserLevelObserver(IUserLevelObserver userLevelObserver)
        {
            var identifier = userLevelObserver.UserLevelObserverIdentifier;
            if (!string.IsNullOrEmpty(identifier) && _userLevelObservers.ContainsKey(identifier))
            {
                _userLevelObservers.Remove(userLevelObserver.UserLevelObserverIdentifier);
                // Clearing the identifier lets the same observer be attached again later.
                userLevelObserver.UserLevelObserverIdentifier = null;
            }
        }

        /// <summary>
        /// Each observer receives the same current selection instance.
        /// </summary>
        public void NotifyUserLevelObservers()
        {
            foreach (var observer in _userLevelObservers)
            {
                observer.Value.UpdateUserLevelInformation(CurrentUserLevelConfiguration);
            }
        }

        private string SetDefaultApplicationFolderPath()
        {
            // For example C:\ProgramData\Ixmeto\G5.Control\F.usl on a usual Windows setup.
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Ixmeto\\G5.Control"), "F.usl");
        }

        /// <summary>
        /// Goes through AddMemento, so duplicates by exact type are skipped; null or empty input
        /// throws.
        /// </summary>
        private void CheckAndAddMemento(IList<ILevelsMemento> levelsMementos)
        {
            if (levelsMementos != null && levelsMementos.Count > 0)
            {
                foreach (var levelsMemento in levelsMementos)
                {
                    AddMemento(levelsMemento);
                }
            }
            else
            {
                throw new ArgumentNullException(nameof(levelsMementos));
            }
        }

        /// <summary>
        /// Applies the file memento's stored selection only when the restore reports no error and
        /// StrongValidate passes; a failed restore, a missing file memento or a failed check resets
        /// to Standard and saves that everywhere.
        /// </summary>
        private void CheckLevelSelectionFromFile()
        {
            var errorMessage = string.Empty;
            // Both a null result and a non-empty message count as failure below.
            var usercfgSelection = _levelsMementos.SingleOrDefault(memento => memento is FileLevelsMemento)?.Restore(out errorMessage);
            
            if (usercfgSelection != null && string.IsNullOrEmpty(errorMessage))
            {
                if (StrongValidate(ref usercfgSelection,out errorMessage))
                {
                    CurrentUserLevelConfiguration = usercfgSelection;
                    if (usercfgSelection.UserLevelType == UserLevelType.Power)
                    {
                        // Runs one check immediately instead of waiting five minutes for the first
                        // tick, so an expired Power key is dropped at startup.
                        OnTimeElapsedHandler(null, null);
                        _timer?.Start();
                    }
                    else
                    {
                        _timer?.Stop();
                    }
                }
                else
                {
                    ResetAndSaveStandardUser();
                }
            }
            else
            {
                ResetAndSaveStandardUser();
            }
        }

        private void AddMemento(ILevelsMemento memento)
        {
            // Compares exact runtime types, so two instances of one memento class never coexist
            // and the first one kept wins.
            if (_levelsMementos.All(i => i.GetType() != memento.GetType()))
            {
                _levelsMementos.Add(memento);
            }
        }

        /// <summary>
        /// Moves the subscription from the old system to the new one, points every system-connected
        /// memento at the new system, then writes the current selection to the device memento.
        /// </summary>
        private void OnSystemChangedHandler(ICommonSystem system)
        {
            System.OnSystemChanged -= OnSystemChangedHandler;
            _levelsMementos.ForEach(levelMemento =>
                (levelMemento as LevelsMementoWithSystemConnection)?.UpdateSystem((ISystem) system));
            System = (ISystem)system;
            System.OnSystemChanged += OnSystemChangedHandler;
            SaveUserLevelsOnDevice();
        }

        private void SaveUserLevelsOnDevice()
        {
            // Single needs exactly one HwLevelsMemento in the list and throws
            // InvalidOperationException otherwise.
            _levelsMementos.Single(memento => memento is HwLevelsMemento).Save(CurrentUserLevelConfiguration);
        }

        /// <summary>
        /// Stops periodic checks and records the time through the detector; a selection flagged as
        /// a temporary password then falls back to Standard, so it does not outlive the session.
        /// </summary>
        public void ApplicationClosing()
        {
            _timer?.Stop();
            UpdateTime();
            if (CurrentUserLevelConfiguration.DeletePwdOnClose && CurrentUserLevelConfiguration != null)
            {
                ResetAndSaveStandardUser();
            }
        }

        /// <summary>
        /// Used when restoring from file; compared with Validate it also checks the stored limit
        /// and turns exceptions into a false result.
        /// </summary>
        private bool StrongValidate(ref UserLevelSelectionDto userLevelSelectionDto, out string errorMessage)
        {
            var passwordHandler = new PasswordHandler();
            return passwordHandler.StrongValidate(ref userLevelSelectionDto, out errorMessage);
        }

        private void UpdateTime()
        {
            _manipulationDetector?.UpdateTime();
        }

        private void ResetAndSaveStandardUser()
        {
            // The new selection is already Standard; SaveUserLevels then sets its limit to 0,
            // writes it to every memento and stops the timer.
            ResetCurrentLevelSelection();
            CurrentUserLevelConfiguration.UserLevelType = UserLevelType.Standard;
            SaveUserLevels(CurrentUserLevelConfiguration);
        }

        /// <summary>
        /// SetLimit must succeed before anything is written; if a Power key fails to decrypt,
        /// nothing is saved and the current selection stays unchanged. On success the caller's
        /// object itself becomes the current selection.
        /// </summary>
        public bool SaveUserLevels(UserLevelSelectionDto userLevelSelectionDto)
        {
            var passwordHandler = new PasswordHandler();
            var limitSet = passwordHandler.SetLimit(ref userLevelSelectionDto);

            if (limitSet)
            {
                _levelsMementos.ForEach(memento => memento.Save(userLevelSelectionDto));
                CurrentUserLevelConfiguration = userLevelSelectionDto;

                if (userLevelSelectionDto.UserLevelType == UserLevelType.Power)
                {
                    // Records the time through the detector before periodic checks begin.
                    UpdateTime();
                    _timer?.Start();
                }
                else
                {
                    _timer?.Stop();
                }
            }
            return limitSet;
        }

        /// <summary>
        /// Returns false for non-Power selections and when no detector exists; the ref argument is
        /// only read.
        /// </summary>
        public bool ClockManipulated(ref UserLevelSelectionDto userLevelSelectionDto)
        {
            var clockManipulated = false;
            if (userLevelSelectionDto.UserLevelType == UserLevelType.Power && _manipulationDetector != null)
            {
                clockManipulated = _manipulationDetector.ClockManipulated();
            }
            return clockManipulated;
        }

        /// <summary>
        /// Called by the timer and once directly with null arguments, and does nothing unless the
        /// current level is Power.
        /// </summary>
        private void OnTimeElapsedHandler(object sender, EventArgs e)
        {
            if (CurrentUserLevelConfiguration != null && CurrentUserLevelConfiguration.UserLevelType == UserLevelType.Power)
            {
                var errorMessage = default(string);
                // This is the current selection itself, not a copy, so Validate can change its
                // DeletePwdOnClose.
                var userLevelSelectionDto = CurrentUserLevelConfiguration;
                if (!Validate(ref userLevelSelectionDto, out errorMessage))
                {
                    // Any validation failure message is replaced by one shared expiry text.
                    errorMessage = $"{Resources.Resources.StringResources.LicenseHasExpired} {Resources.Resources.StringResources.BackToStandardLevel}";
                }

                if (_manipulationDetector?.ClockManipulated() ?? false)
                {
                    // A manipulated clock overrides the expiry text; either message leads to the
                    // reset below.
                    errorMessage = $"{Resources.Resources.StringResources.SystemClockManipulated} {Resources.Resources.StringResources.BackToStandardLevel}";
                    NotifyUserLevelObservers();
                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    // Stopping the timer first keeps later ticks from repeating the reset;
                    // observers then receive the new Standard selection.
                    _timer?.Stop();
                    ResetAndSaveStandardUser();
                    if (_userLevelObservers != null)
                    {
                        NotifyUserLevelObservers();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike StrongValidate, this does not compare the stored limit, and exceptions from
        /// decryption propagate to the caller.
        /// </summary>
        public bool Validate(ref UserLevelSelectionDto userLevelSelectionDto, out string errorMessage)
        {
            var passwordHandler = new PasswordHandler();
            return passwordHandler.Validate(ref userLevelSelectionDto, out errorMessage);
        }

        private void ResetCurrentLevelSelection()
        {
            CurrentUserLevelConfiguration = new UserLevelSelectionDto();
        }

        /// <summary>
        /// Reading this also creates the default selection if none exists.
        /// </summary>
        public UserLevelType UserLevelType => CurrentUserLevelConfiguration.UserLevelType;

        /// <summary>
        /// Clears the observers and unhooks the timer and system handlers, so neither keeps calling
        /// into this instance.
        /// </summary>
        private void ReleaseEvents()
        {
            _userLevelObservers?.Clear();
            if (_timer != null)
            {
                _timer.Elapsed -= OnTimeElapsedHandler;
            }
            if (System != null)
            {
                System.OnSystemChanged -= OnSystemChangedHandler;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Managed cleanup runs only from Dispose; the finalizer path just marks the instance
        /// disposed, because other objects may already have been finalized.
        /// </summary>
        private void Dispose(bool calledFromDispose)
        {
            if (!_disposed)
            {
                if (calledFromDispose)
                {
                    _timer?.Stop();
                    _levelsMementos?.ForEach(levelsMemento =>
                    {
                        // Only mementos that implement IDisposable are disposed.
                        if (levelsMemento is IDisposable)
                        {
                            ((IDisposable) levelsMemento).Dispose();
                        }
                    });
                    ReleaseEvents();
                }
                _disposed = true;
            }
        }

        ~UserLevelsManager()
        {
            Dispose(false);
        }

        /// <summary>
        /// Stateless helper; each public method of the manager creates a new instance.
        /// </summary>
        private class PasswordHandler
        {
            /// <summary>
            /// Standard always passes, and Advanced checks a fixed key; both force DeletePwdOnClose
            /// off. Power decrypts the key and takes DeletePwdOnClose from its Temp flag. Any other
            /// level throws InvalidEnumArgumentException.
            /// </summary>
            internal bool Validate([NotNull] ref UserLevelSelectionDto userLevelSelectionDto,
                out string errorMessage)
            {
                if (userLevelSelectionDto == null)
                {
                    throw new ArgumentNullException(nameof(userLevelSelectionDto));
                }
                
                var userLevelType = userLevelSelectionDto.UserLevelType;
                var pwdKey = userLevelSelectionDto.Key;
                errorMessage = string.Empty;

                if (userLevelType == UserLevelType.Standard)
                {
                    userLevelSelectionDto.DeletePwdOnClose = false;
                    return true;
                }
                if (userLevelType == UserLevelType.Advanced)
                {
                    userLevelSelectionDto.DeletePwdOnClose = false;
                    return AdvancedUserValidation(pwdKey, out errorMessage);
                }
                if (userLevelType == UserLevelType.Power)
                {
                    return PowerUserValidation(ref userLevelSelectionDto, out errorMessage);
                }
                throw new InvalidEnumArgumentException(Resources.Resources.StringResources.UnknownValidationType);
            }

            /// <summary>
            /// Matches Validate except for Power: decryption runs inside try/catch, and a key that
            /// validates still fails when the stored Limit differs from the decrypted one.
            /// </summary>
            internal bool StrongValidate([NotNull] ref UserLevelSelectionDto userLevelSelectionDto,
                out string errorMessage)
            {
                if (userLevelSelectionDto == null)
                {
                    throw new ArgumentNullException(nameof(userLevelSelectionDto));
                }
                
                var userLevelType = userLevelSelectionDto.UserLevelType;
                var pwdKey = userLevelSelectionDto.Key;
                errorMessage = string.Empty;

                if (userLevelType == UserLevelType.Standard)
                {
                    userLevelSelectionDto.DeletePwdOnClose = false;
                    return true;
                }
                if (userLevelType == UserLevelType.Advanced)
                {
                    userLevelSelectionDto.DeletePwdOnClose = false;
                    return AdvancedUserValidation(pwdKey, out errorMessage);
                }
                if (userLevelType == UserLevelType.Power)
                {
                    try
                    {
                        var pwdItem = new G5PasswordManager().Decrypt(userLevelSelectionDto.Key);
                        if (pwdItem != null)
                        {
                            userLevelSelectionDto.DeletePwdOnClose = pwdItem.ContainFlag(PwdFlags.Temp);
                            var valid = pwdItem.Validate(out errorMessage);
                            if (valid)
                            {
                                var versionCheck = 0;
                                // Example: a stored Limit of 100 and a decrypted Limit of 120 make
                                // versionCheck 1, so valid becomes false.
                                if (userLevelSelectionDto.Limit != pwdItem.Limit)
                                {
                                    versionCheck++;
                                }
                                valid = versionCheck == 0;
                            }
                            return valid;
                        }
                    }
                    catch (Exception e)
                    {
                       // The exception text becomes the error message, so restoring falls back to
                       // Standard instead of failing.
                       errorMessage = e.Message;
                       return false;
                    }
                }
                throw new Exception(Resources.Resources.StringResources.UnknownValidationType);
            }

            /// <summary>
            /// Standard and Advanced have no limit and get 0; only Power reads its limit from the
            /// key.
            /// </summary>
            internal bool SetLimit([NotNull] ref UserLevelSelectionDto userLevelSelectionDto)
            {
                if (userLevelSelectionDto == null)
                {
                    throw new ArgumentNullException(nameof(userLevelSelectionDto));
                }
                
                var userLevelType = userLevelSelectionDto.UserLevelType;

                if (userLevelType == UserLevelType.Standard)
                {
                    userLevelSelectionDto.Limit = 0;
                    return true;
                }
                if (userLevelType == UserLevelType.Advanced)
                {
                    userLevelSelectionDto.Limit = 0;
                    return true;
                }
                if (userLevelType == UserLevelType.Power)
                {
                    return Limit(ref userLevelSelectionDto);
                }
                throw new InvalidEnumArgumentException(Resources.Resources.StringResources.UnknownValidationType);
            }

            private bool AdvancedUserValidation(string key, out string errorMessage)
            {
                errorMessage = string.Empty;
                // Compares the key with a fixed string literal; a mismatch returns the
                // no-longer-valid message.
                var valid = key == "<ADVANCED_USER_KEY>";
                if (!valid)
                {
                    errorMessage = Resources.Resources.StringResources.NoLongerValidLicense;
                }
                return valid;
            }

            private bool PowerUserValidation(ref UserLevelSelectionDto userLevelSelectionDto, out string errorMessage)
            {
                errorMessage = string.Empty;
                var valid = false;
                // A key that decrypts to null fails with an empty message.
                var pwdItem = new G5PasswordManager().Decrypt(userLevelSelectionDto.Key);
                if(pwdItem != null)
                {
                    userLevelSelectionDto.DeletePwdOnClose = pwdItem.ContainFlag(PwdFlags.Temp);
                    valid = pwdItem.Validate(out errorMessage);
                }
                return valid;
            }

            /// <summary>
            /// Copies the decrypted key's limit into the selection, which StrongValidate later
            /// compares against; a null result or any exception returns false and leaves Limit
            /// unchanged.
            /// </summary>
            private bool Limit(ref UserLevelSelectionDto userLevelSelectionDto)
            {
                var valid = false;
                try
                {
                    var pwdItem = new G5PasswordManager().Decrypt(userLevelSelectionDto.Key);
                    if (pwdItem != null)
                    {
                        userLevelSelectionDto.Limit = pwdItem.Limit;
                        valid = true;
                    }
                }
                catch
                {
                    valid = false;
                }
                return valid;
            }
        }
    }
}
