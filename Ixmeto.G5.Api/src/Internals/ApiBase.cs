using System;
using System.Threading;
using Ixmeto.Common.Logging;
using Ixmeto.Common.PwdMgr;
using Ixmeto.G5.ApplicationLogic.UserLevels;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using System.IO;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.Api.Internals
{
    /// <summary>
    /// Defines the <see cref="ApiBase" />
    /// </summary>
    public abstract class ApiBase
    {
        /// <summary>
        /// The validation lock
        /// </summary>
        private static readonly object _validationLock = new object();
        /// <summary>
        /// The do validation
        /// </summary>
        private static bool _doValidation = false;
        /// <summary>
        /// The expiration date
        /// </summary>
        protected readonly DateTime _expirationDate = new DateTime(2023, 12, 31, 23, 59, 59);
        /// <summary>
        /// The API validation
        /// </summary>
        private readonly ApiValidation _apiValidation;

        /// <summary>
        /// Sets the connection.
        /// </summary>
        /// <param name="connected">if set to <c>true</c> [connected].</param>
        /// <param name="callerId">The caller identifier.</param>
        protected internal abstract void SetConnection(bool connected, byte callerId);

        /// <summary>
        /// The API time out time in milli seconds
        /// </summary>
        protected internal const int ApiTimeOutTimeInMilliSeconds = 500;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiBase"/> class.
        /// </summary>
        /// <exception cref="G5ApiException"></exception>
        protected internal ApiBase()
        {
            // Each API object gets a unique identifier, formatted as 32 hex digits without
            // hyphens.
            Identifier = Guid.NewGuid().ToString("N");

            // The flag is static and shared by all instances, so it is read and changed only under
            // the lock. The finalizer also writes it.
            lock (_validationLock)
            {
                // Starts as false, so the first instances skip the check. The check only runs
                // after some finalizer has set the flag.
                if (_doValidation)
                {
                    try
                    {
                        _apiValidation = new ApiValidation();
                        if (!(_apiValidation.ValidateExpirationDate(_expirationDate)))
                            throw new G5ApiException("Expiration date exceeded.", G5ApiResult.ExpirationDateExceeded);

                        // Reset only after a successful check. If the check throws, the flag stays
                        // true and the next construction checks again.
                        _doValidation = false;
                    }
                    catch (Exception ex)
                    {
                        // The expiration failure is already a G5ApiException, so it is only
                        // logged. Other errors, such as file access in ApiValidation, are wrapped
                        // as InternalError or InvalidArgument.
                        throw this.LogAndWrapException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiBase"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <param name="apiLockObject">The API lock object.</param>
        /// <param name="apiPreviewLockObject">The API preview lock object.</param>
        /// <exception cref="System.ArgumentNullException">logger</exception>
        protected internal ApiBase(ILogging logger, ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject) : this()
        {
            // The locks are supplied by the caller so that several API objects can share them.
            // They are not null-checked.
            ApiLockObject = apiLockObject;
            ApiPreviewLockObject = apiPreviewLockObject;
            Initialized = false;

            // The logger is checked last, after the base constructor has already run any
            // validation.
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiBase"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        /// <exception cref="System.ArgumentNullException">logger</exception>
        protected internal ApiBase(ILogging logger) : this()
        {
            // Each object gets its own recursive locks, so these are not shared with other API
            // objects.
            ApiLockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            ApiPreviewLockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            Initialized = false;

            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Gets the caller identifier.
        /// </summary>
        protected internal byte CallerId { get; set; }

        /// <summary>
        /// Gets the logger.
        /// </summary>
        protected internal ILogging Logger { get; }

        /// <summary>
        /// Gets the API lock object.
        /// </summary>
        protected internal ReaderWriterLockSlim ApiLockObject { get; }

        /// <summary>
        /// Gets the API preview lock object.
        /// </summary>
        protected internal ReaderWriterLockSlim ApiPreviewLockObject { get; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        internal string Identifier { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ApiBase"/> is initialized.
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        protected internal bool Initialized { get; set; }

        /// <summary>
        /// Logs the and wrap exception.
        /// </summary>
        /// <param name="ex">The ex.</param>
        /// <returns>Exception.</returns>
        protected internal Exception LogAndWrapException(Exception ex)
        {
            // Exceptions that are already of the API type are only logged, never wrapped again, so
            // the reason code set by the first wrapper survives.
            if (ex is G5ApiException)
                return LogException(ex);

            G5ApiException exception;

            // Device result codes are mapped to API reasons. Codes that are not listed become
            // InternalError.
            var valueItemException = ex as ValueItemException;
            if (valueItemException != null)
            {
                switch (valueItemException.Result)
                {
                    case CommResultT.ETalkResultInvalidAddr:
                    case CommResultT.ETalkResultParameterNotExist:
                        exception = new G5ApiException("Invalid Object.", ex, G5ApiResult.ObjectNotSupported);
                        break;
                    case CommResultT.ETalkResultValueTooHigh:
                        exception = new G5ApiException("Value too high.", ex, G5ApiResult.ValueOutOfRange);
                        break;
                    case CommResultT.ETalkResultValueTooLow:
                        exception = new G5ApiException("Value too low.", ex, G5ApiResult.ValueOutOfRange);
                        break;
                    case CommResultT.ETalkResultAccessDenied:
                        exception = new G5ApiException("Unauthorized access.", ex, G5ApiResult.AccessDenied);
                        break;
                    case CommResultT.ERs232TalkErrNotOpen:
                    case CommResultT.ConnectionLost:
                        exception = new G5ApiException("No device connected.", ex, G5ApiResult.NoConnection);
                        break;
                    case CommResultT.ETalkResultNoLicense:
                        exception = new G5ApiException("No valid license installed.", ex, G5ApiResult.InvalidLicense);
                        break;
                    case CommResultT.ETalkResultNoActiveInterface:
                        exception = new G5ApiException("No active interface.", ex, G5ApiResult.NoActiveInterface);
                        break;
                    default:
                        exception = new G5ApiException("Internal error.", ex, G5ApiResult.InternalError);
                        break;
                }
            }
            else if (ex is LicensingException)
            {
                exception = new G5ApiException("No valid license installed.", ex, G5ApiResult.InvalidLicense);
            }
            else if (ex is InsufficientMemoryException)
            {
                exception = new G5ApiException("Not enough memory to perform the action.", ex, G5ApiResult.InsufficientMemory);
            }
            else if (ex is ArgumentException)
            {
                // This branch comes after the more specific types. Moving it earlier would not
                // change their result, since those types do not derive from ArgumentException.
                exception = new G5ApiException("Invalid argument.", ex, G5ApiResult.InvalidArgument);
            }
            else
            {
                exception = new G5ApiException("Internal error.", ex);
            }

            // Logger is always set by the logger constructors, but the parameterless constructor
            // leaves it null, so this check matters.
            if (Logger != null)
                Logger.LogError(exception);

            return exception;
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>Exception.</returns>
        protected internal Exception LogException(Exception exception)
        {
            if (Logger != null)
                Logger.LogError(exception);

            return exception;
        }

        /// <summary>
        /// Throws the exception if not initialized.
        /// </summary>
        /// <exception cref="G5ApiException"></exception>
        protected internal void ThrowExceptionIfNotInitialized()
        {
            // Initialized is false after construction until a subclass calls SetConnection(true,
            // ...).
            if (!Initialized)
            {
                G5ApiException exception = new G5ApiException("Initialization failed.", G5ApiResult.NoConnection);
                // Passed through LogAndWrapException, which only logs it because it is already the
                // API type.
                throw this.LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// Invokes the API specific.
        /// </summary>
        /// <param name="workerMethod">The worker method.</param>
        protected void InvokeApiSpecific(Action workerMethod)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Overload resolution matters: a lambda returning bool binds to the Func<bool>
                // overload, which treats false as an error, and not to the generic one.
                workerMethod();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Invokes the API specific.
        /// </summary>
        /// <typeparam name="TReturn">The type of the t return.</typeparam>
        /// <param name="workerMethod">The worker method.</param>
        /// <returns>System.Object.</returns>
        protected TReturn InvokeApiSpecific<TReturn>(Func<TReturn> workerMethod)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                return workerMethod();
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Invokes the API specific.
        /// </summary>
        /// <param name="workerMethod">The worker method.</param>
        /// <exception cref="System.Exception">Some internal error occured.</exception>
        protected void InvokeApiSpecific(Func<bool> workerMethod)
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // A false result becomes a plain Exception, which is then wrapped with reason
                // InternalError.
                if (!workerMethod())
                    throw new Exception("Some internal error occured.");
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }

        /// <summary>
        /// Performs an explicit validation check to disable the API when expiration date exceed.
        /// </summary>
        ~ApiBase()
        {
            // Finalizers run on the finalizer thread, so the static flag is set under the same
            // lock that constructors use.
            lock (_validationLock)

            {
                // Only instances that ran a check re-arm it, so the next construction checks
                // again.
                if (_apiValidation != null)
                {
                    _doValidation = true;
                }
            }
        }
    }

    /// <summary>
    /// Defines the <see cref="ApiValidation" />
    /// Implements the <see cref="Ixmeto.G5.Api.Internals.ExpirationValidator" />
    /// </summary>
    /// <seealso cref="Ixmeto.G5.Api.Internals.ExpirationValidator" />
    internal class ApiValidation : ExpirationValidator
    {
        /// <summary>
        /// The manipulation detector directory
        /// </summary>
        private static readonly string _manipulationDetectorDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixmeto\\G5.API");
        /// <summary>
        /// The manipulation detector filename
        /// </summary>
        private static readonly string _manipulationDetectorFileName = "AZ.cmc";
        /// <summary>
        /// The password manager
        /// </summary>
        private static readonly G5PasswordManager _passwordManager = new G5PasswordManager();


        /// <summary>
        /// Initializes a new instance of the <see cref="ApiValidation"/> class.
        /// </summary>
        public ApiValidation() : base(_manipulationDetectorDirectory, _manipulationDetectorFileName, _passwordManager)
        {
        }
    }

    /// <summary>
    /// Defines the <see cref="ExpirationValidator" />
    /// Implements the <see cref="IExpirationValidation" />
    /// </summary>
    /// <seealso cref="IExpirationValidation" />
    internal class ExpirationValidator : IExpirationValidation
    {
        /// <summary>
        /// The manipulation detector
        /// </summary>
        private ManipulationDetector _manipulationDetector;
        /// <summary>
        /// The logger
        /// </summary>
        private ILogging _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpirationValidator"/> class.
        /// </summary>
        /// <param name="manipulationDetectorDirectory">The manipulation detector directory.</param>
        /// <param name="manipulationDetectorFilename">The manipulation detector filename.</param>
        /// <param name="passwordManager">The password manager.</param>
        /// <exception cref="System.ArgumentException">manipulationDetectorDirectory
        /// or
        /// manipulationDetectorFilename</exception>
        /// <exception cref="System.ArgumentNullException">passwordManager</exception>
        public ExpirationValidator(string manipulationDetectorDirectory, string manipulationDetectorFilename, IPasswordManager passwordManager)
        {
            // The directory must be non-empty and contain only valid path characters. The file
            // name is checked more strictly, against the invalid file-name characters.
            if (string.IsNullOrEmpty(manipulationDetectorDirectory) || manipulationDetectorDirectory.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                throw new ArgumentException(nameof(manipulationDetectorDirectory));

            if (string.IsNullOrEmpty(manipulationDetectorFilename) || manipulationDetectorFilename.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                throw new ArgumentException(nameof(manipulationDetectorFilename));

            if (passwordManager == null)
                throw new ArgumentNullException(nameof(passwordManager));

            // CreateDirectory also creates missing parent directories. The separate Exists check
            // is not needed for that to work.
            if (!Directory.Exists(manipulationDetectorDirectory))
                Directory.CreateDirectory(manipulationDetectorDirectory);

            _manipulationDetector = new ManipulationDetector(manipulationDetectorDirectory, passwordManager, manipulationDetectorFilename);
            _manipulationDetector.Init();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpirationValidator"/> class.
        /// </summary>
        /// <param name="manipulationDetectorDirectory">The manipulation detector directory.</param>
        /// <param name="manipulationDetectorFilename">The manipulation detector filename.</param>
        /// <param name="passwordManager">The password manager.</param>
        /// <param name="logger">The logger.</param>
        /// <exception cref="System.ArgumentNullException">logger</exception>
        public ExpirationValidator(string manipulationDetectorDirectory, string manipulationDetectorFilename, IPasswordManager passwordManager, ILogging logger) : this(manipulationDetectorDirectory, manipulationDetectorFilename, passwordManager)
        {
            // Only this overload sets the logger. Without it, the calls below log nothing.
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Validates the expiration date.
        /// </summary>
        /// <param name="expirationDate">The expiration date.</param>
        /// <returns><c>true</c> when expirationDate is valid, otherwise <c>false</c>.</returns>
        public bool ValidateExpirationDate(DateTime expirationDate)
        {
            // Local time is compared with the ticks of the limit. A DateTime.Kind difference is
            // ignored.
            if (DateTime.Now.Ticks > expirationDate.Ticks)
            {
                _logger?.LogError("Expiration date exceeded.");
                return false;
            }
            else if (_manipulationDetector.ClockManipulated())
            {
                _logger?.LogError("Expiration date exceeded due to clock manipulation.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Performs validity check for the expirationdate.
        /// </summary>
        ~ExpirationValidator()
        {
            // The stored time is updated only when no manipulation was detected, so a flagged
            // state is not overwritten.
            if (_manipulationDetector != null && !_manipulationDetector.ClockManipulated())
            {
                _manipulationDetector?.UpdateTime();
            }
        }
    }
}
