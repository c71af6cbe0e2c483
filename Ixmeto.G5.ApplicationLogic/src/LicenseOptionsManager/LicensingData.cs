using System;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager
{
    /// <summary>
    /// Licensing data of a single license option.
    /// </summary>
    public class LicensingData : ILicensingProperties, IDisposable, IEquatable<LicensingData>
    {
        /// <summary>
        /// Bounds in days used by DateStatus: a remaining span strictly between these two values
        /// counts as expiring today.
        /// </summary>
        private const int IncludingActivationDate = 1;
        private const int DawningDayUpperLimit = 1;
        private const int DawningDayLowerLimit = 0;
        /// <summary>
        /// Time of day applied to the expiration day, so a licence stays valid through the whole of
        /// its last calendar day.
        /// </summary>
        private const int LastHourOfDay = 23;
        private const int LastMinuteOfDay = 59;
        private const int LastSecondOfDay = 59;
        private const int MillisecondOfDay = 0;
        private DateTime _activationDate;
        private uint _activationDuration;
        private byte[] _activationRequestCode;
        private string _activationRequestCodeString;
        /// <summary>
        /// Device clock captured at construction; DateStatus measures against it, not the host
        /// clock. Only the two-argument constructor sets it, so the parameterless one leaves it at
        /// DateTime.MinValue, which DateStatus reports as undetermined.
        /// </summary>
        private readonly DateTime _realTimeClockDate;

        private bool _licenseIsSelectedOnView;
        private bool _disposed;

        /// <summary>
        /// Delegate to handle the LicenseDataChangedOnView event.
        /// </summary>
        /// <param name="item"> The LicensingData item.</param>
        public delegate void LicenseDataChangedDelegate(LicensingData item);

        /// <summary>
        /// LicenseDataChangedOnView event.
        /// </summary>
        public event LicenseDataChangedDelegate OnLicenseDataChangedOnViewEvent;

        /// <inheritdoc />
        public bool Equals(LicensingData other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality compares only the option and the activation date; validity, duration and
            // flags are not compared.
            return this.LicenseOption == other.LicenseOption && this.ActivationDate == other.ActivationDate;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return this.Equals(obj as LicensingData);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return this._realTimeClockDate.GetHashCode();
        }

        /// <inheritdoc />
        public DateTime ActivationDate
        {
            get => this._activationDate;
            set
            {
                this._activationDate = value;
                OnLicenseDataChangedOnViewEvent?.Invoke(this);
            }
        }

        /// <summary>
        /// Gets the activation date time in the format yyyy-MM-dd.
        /// </summary>
        public string ActivationDateTimeString => this.ActivationDate.ToString("yyyy-MM-dd");

        /// <inheritdoc />
        public uint ActivationDuration
        {
            get => this._activationDuration;
            set
            {
                this._activationDuration = value;
                OnLicenseDataChangedOnViewEvent?.Invoke(this);
            }
        }

        /// <inheritdoc />
        public byte[] ActivationRequestCode
        {
            get => this._activationRequestCode;
            set
            {
                this._activationRequestCode = value;
                // A null array keeps the previous string and raises no event.
                if (this._activationRequestCode != null)
                {
                    // Reads the first eight bytes as a ulong in machine byte order, so a shorter
                    // array throws ArgumentException. Observers are notified twice: once by the
                    // string setter and once below.
                    this.ActivationRequestCodeString = BitConverter.ToUInt64(this._activationRequestCode, 0).ToString("x8");
                    OnLicenseDataChangedOnViewEvent?.Invoke(this);
                }
            }
        }

        /// <inheritdoc />
        public string ActivationRequestCodeString
        {
            get => this._activationRequestCodeString;
            set
            {
                this._activationRequestCodeString = value;
                OnLicenseDataChangedOnViewEvent?.Invoke(this);
            }
        }

        /// <inheritdoc />
        public LicensingResult ErrorCode { get; set; }

        /// <inheritdoc />
        public LicensingFlags LicensingFlag { get; set; }

        /// <inheritdoc />
        public ushort NumberOfOptions { get; set; }

        /// <inheritdoc />
        public LicenseOption LicenseOption { get; set; }

        /// <inheritdoc />
        public ushort OptionNumber => (ushort)LicenseOption;

        /// <inheritdoc />
        public string OptionsNumberTypeString => LicenseOption.ToDetailString();

        /// <inheritdoc />
        public string OptionsNumberTypeShortString => LicenseOption.ToShortString();

        /// <inheritdoc />
        public string OptionsNumberAlternativeTypeString { get; set; }

        /// <inheritdoc />
        public byte[] TransferRequestCode { get; set; }

        /// <inheritdoc />
        public bool IsLicenseValid { get; set; }

        /// <inheritdoc />
        public byte[] ValidationCode { get; set; }

        /// <inheritdoc />
        public string DateStatus
        {
            get
            {
                // Only a valid licence shows as unlimited. An invalid one with zero duration falls
                // through with ExpirationDate at DateTime.MaxValue, so it reaches the invalid text
                // below.
                if (this.ActivationDuration == 0 && this.IsLicenseValid)
                {
                    return StringResources.LicenseUnlimited;
                }

                var currentDate = this._realTimeClockDate;
                if (currentDate == DateTime.MinValue)
                {
                    return StringResources.LicenseUndetermined;
                }

                // Example: a 30-day licence activated on day D expires on day D+30 at 23:59:59. At
                // noon on D+28, remainingDays is about 2.5 and shows as ceil(1.5) = 2 days
                // remaining. At noon on D+30 it is about 0.5, which shows as expiring today.
                var remainingDays = this.ExpirationDate.Subtract(currentDate).TotalDays;

                // show license expiring today when netto duration is less than a day
                if (remainingDays > DawningDayLowerLimit && remainingDays < DawningDayUpperLimit)
                {
                    return DistinguishBetweenExpiringOrInvalidLicense(StringResources.LicenseExpiringToday);
                }

                // show license expired when netto duration is less or equal zero
                if (remainingDays <= DawningDayLowerLimit)
                {
                    return StringResources.LicenseExpired;
                }

                // calculate sum of all full remaining days from the current day until day before expiration day
                var daysExact = $"{(int)Math.Ceiling(remainingDays - 1)} {StringResources.LicenseDaysRemaining}";
                return DistinguishBetweenExpiringOrInvalidLicense(daysExact);
            }
        }

        private DateTime ExpirationDate
        {
            get
            {
                DateTime localizedDatetime;
                if (this.ActivationDuration == 0)
                {
                    // Zero duration never expires, and ExpirationDateString then shows 9999-12-31.
                    localizedDatetime = DateTime.MaxValue;
                }
                else
                {
                    localizedDatetime = this.ActivationDate.AddDays(this.ActivationDuration);
                    // Drops the time of day and moves to 23:59:59 on the same calendar day. The
                    // result is marked UTC whatever the kind of ActivationDate, and DateTime
                    // subtraction ignores Kind.
                    localizedDatetime = new DateTime(localizedDatetime.Year, localizedDatetime.Month, localizedDatetime.Day, LastHourOfDay, LastMinuteOfDay, LastSecondOfDay, MillisecondOfDay, DateTimeKind.Utc);
                }

                return localizedDatetime;
            }
        }

        /// <summary>
        /// Gets the expiration date string.
        /// </summary>
        public string ExpirationDateString => this.ExpirationDate.ToString("yyyy-MM-dd");

        /// <inheritdoc />
        public bool LicenseIsSelectedOnView
        {
            get => this._licenseIsSelectedOnView;
            set
            {
                this._licenseIsSelectedOnView = value;
                OnLicenseDataChangedOnViewEvent?.Invoke(this);
            }
        }

        /// <inheritdoc />
        public LicensingFlags LicensingFlags { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is includes all data from the license objects or not.
        /// </summary>
        public bool OnLineMode { get; set; }

        /// <summary>
        /// When an error occurs this flag is set true.
        /// </summary>
        public bool HasError { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingData"/> class.
        /// </summary>
        public LicensingData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingData" /> class.
        /// </summary>
        /// <param name="licenseOption">The license option of the license data.</param>
        /// <param name="realTimeClockDate">The real time clock date.</param>
        public LicensingData(LicenseOption licenseOption, DateTime realTimeClockDate)
        {
            this.LicenseOption = licenseOption;
            this.HasError = false;
            this.IsLicenseValid = false;
            this.LicenseIsSelectedOnView = false;
            this.ActivationDuration = 0;
            this.OnLineMode = false;
            this._realTimeClockDate = realTimeClockDate;
        }

        /// <summary>
        /// Refresh a license data base on another.
        /// </summary>
        /// <param name="dataSource">The licensing data where the refresh will be after.</param>
        internal void Refresh(LicensingData dataSource)
        {
            if (dataSource == null)
            {
                throw new ArgumentNullException(nameof(dataSource));
            }

            // Fields are copied one at a time and each setter with an event raises it, so a
            // handler can see a partly refreshed item. ErrorCode, ValidationCode, LicensingFlag,
            // NumberOfOptions and the clock date are not copied.
            this.ActivationRequestCode = dataSource.ActivationRequestCode;
            this.IsLicenseValid = dataSource.IsLicenseValid;
            this.ActivationDuration = dataSource.ActivationDuration;
            this.ActivationDate = dataSource.ActivationDate;
            this.OnLineMode = dataSource.OnLineMode;
            this.LicenseOption = dataSource.LicenseOption;
            
            // Replaces the current flags rather than combining them.
            this.AppendLicensingFlags(dataSource.LicensingFlags);
        }

        internal void AppendLicensingFlags(LicensingFlags licensingDataFlags)
        {
            this.LicensingFlags = licensingDataFlags;
        }

        private string DistinguishBetweenExpiringOrInvalidLicense(string licenseExpiring)
        {
            return this.IsLicenseValid ? licenseExpiring : StringResources.LicenseInvalid;
        }

        /// <summary>
        /// Offline items without an error always pass. Otherwise the licence must be valid, have
        /// ActivationCodeAvailable set and neither Elapsed nor Unlimited, and have either zero duration or an expiry
        /// still ahead of the device clock.
        /// </summary>
        [Obsolete]
        internal bool ValidateLicensingFlags()
        {
            if (this.OnLineMode == false && this.HasError == false)
            {
                return true;
            }

            if (!this.IsLicenseValid)
            {
                return false;
            }

            var valid = false;
            if (this.LicensingFlags.HasFlag(LicensingFlags.ActivationCodeAvailable) &&
                !this.LicensingFlags.HasFlag(LicensingFlags.Elapsed) &&
                !this.LicensingFlags.HasFlag(LicensingFlags.Unlimited))
            {
                if (this.ActivationDuration == 0)
                {
                    valid = true;
                }
                else
                {
                    var currentDate = this._realTimeClockDate;
                    if (currentDate == DateTime.MinValue)
                    {
                        return valid = false;
                    }

                    if (this.ExpirationDate.Subtract(currentDate).TotalDays > 0)
                    {
                        valid = true;
                    }
                }
            }

            return valid;
        }

        private void Dispose(bool calledFromDispose)
        {
        }

        /// <summary>
        /// Dispose all used objects from the class.
        /// </summary>
        public void Dispose()
        {
            // A second Dispose call returns here and does nothing.
            if (this._disposed)
            {
                return;
            }

            this.Dispose(true);

            GC.SuppressFinalize(this);
            this._disposed = true;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="LicensingData"/> class.
        /// </summary>
        ~LicensingData()
        {
            this.Dispose(false);
        }
    }
}
