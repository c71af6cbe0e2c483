/*
 * Keeps a per-option cache of licence data for the device connected to the system, reads it from
 * the device's licensing object and pushes it to registered observers. Reading an option always
 * selects it on the device first and then queries it, and that select-then-read sequence runs
 * under one static lock. UpdateLicensingData builds the cache once, one entry per LicenseOption
 * value, and later merges fresh device reads into those same entries. Activation, option removal
 * and system changes all end in NotifyLicensingOptionsObservers, which refreshes the cache before
 * each observer is given the once-activated licences. Request codes are built as a '%'-separated
 * string, and activation strings are parsed back in the same format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using Ch.Ixmeto.Common.Extensions;
using Ch.Ixmeto.Common.Syncronisation;
using Ch.Ixmeto.Common.Utilities;
using Ixmeto.Common;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager.LicenseFormatting;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager
{
    /// <summary>
    /// LicensingOptionsManager class for G5 Devices.
    /// </summary>
    public class LicensingOptionsManagerBase : ILicensingOptionsManager, IDisposable, ILicensingOptionsSubject, INotifyPropertyChanged
    {
        #region Properties Consts

        private const int UnlimitedLicenseDuration = 0;
        private const int NoActivationCodeAvailable = 0;
        /// <summary>
        /// Segments of an activation string must be longer than this many characters to be counted
        /// or activated, so the six-character MAC segment is always skipped.
        /// </summary>
        private const int ValidCodeStringLength = 8;
        /// <summary>
        /// Passed to WriteGuard when reading an option from a device.
        /// </summary>
        private const int LockTimeoutInMilliseconds = 5000;

        #endregion Properties Consts

        private readonly IFormattingHelper _formattingHelper;

        /// <summary>
        /// Static, so every manager instance shares it. Recursion is allowed because the same
        /// thread may already hold it when a read runs inside another guarded call.
        /// </summary>
        private static readonly ReaderWriterLockSlim LockObject = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        #region Properties Protected

        /// <summary>
        /// Static logger instance.
        /// </summary>
        protected static ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        #endregion //Properties Protected

        #region Properties Public

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Getter of the connected device.
        /// </summary>
        private IDevice ConnectedDevice => this.System?.GetConnectedDevice();

        /// <summary>
        /// System showed in settings window.
        /// </summary>
        protected internal ISystem System { get; internal set; }


        /// <summary>
        /// Gets the licensing object of the connected device.
        /// </summary>
        public ILicensing Licensing => this.ConnectedDevice?.Licensing;

        /// <summary>
        /// Gets the device's time stamp of the connected device.
        /// </summary>
        private ulong DeviceTimeStamp => this.ConnectedDevice?.TimeStamp?.GetTimeStamp() ?? 0;

        /// <inheritdoc />
        public IEnumerable<LicensingData> GetAllDefinedLicenses => this._listOfLicensingData.Where(data => this._formattingHelper.VerifyLicenseDataIsDefined(data));

        /// <inheritdoc />
        public List<LicensingData> GetAllOnceActivatedLicenses => this._formattingHelper.FilterOnceActivatedLicenses(this._listOfLicensingData);
        #endregion //Properties Public

        #region private Member variables

        /// <summary>
        /// The cache: once built it holds one entry per LicenseOption value, and it is emptied
        /// whenever no device or no licence data can be read.
        /// </summary>
        private List<LicensingData> _listOfLicensingData;

        /// <summary>
        /// Keyed by the GUID string that AttachLicensingOptionsObserver writes into each observer.
        /// </summary>
        private readonly IDictionary<string, ILicensingOptionsObserver> _licensingOptionsObservers = new Dictionary<string, ILicensingOptionsObserver>();
        private bool _disposed;

        #endregion

        #region Constructor, Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingOptionsManagerBase"/> class.
        /// </summary>
        /// <param name="system">The system where the license manager is for.</param>
        public LicensingOptionsManagerBase(ISystem system)
        {
            this._listOfLicensingData = new List<LicensingData>();
            // A null system throws here, before any handler is attached.
            this.System = system ?? throw new ArgumentNullException(nameof(system));
            this.System.OnSystemChanged += this.OnSystemChangedHandler;
            // The readonly helper field can only be assigned by ref inside the constructor. It is
            // still null at this point, so a FormattingHelper is always created.
            this.InitializeFormattingHelper(ref this._formattingHelper);
            try
            {
                // A device read that fails with ValueItemException is logged and does not stop
                // construction, and the cache stays as the failed update left it.
                this.UpdateLicensingData();
            }
            catch (ValueItemException ex)
            {
                Logger?.LogError(ex);
            }
        }
        #endregion

        #region public Methods

        /// <inheritdoc />
        public void AttachLicensingOptionsObserver(ILicensingOptionsObserver licensingOptionsObserver)
        {
            // Only observers without an identifier are registered. An observer that already has
            // one is neither added again nor sent data.
            if (licensingOptionsObserver.LicensingOptionsObserverIdentifier == null)
            {
                licensingOptionsObserver.LicensingOptionsObserverIdentifier = new GuidHelper().ToString();

                // The identifier was just generated, so this check only guards against a GUID
                // collision.
                if (!this._licensingOptionsObservers.ContainsKey(licensingOptionsObserver.LicensingOptionsObserverIdentifier))
                {
                    this._licensingOptionsObservers.Add(
                        licensingOptionsObserver.LicensingOptionsObserverIdentifier, licensingOptionsObserver);
                }

                // A new observer receives the current once-activated licences at once, without
                // waiting for the next notification.
                licensingOptionsObserver.UpdateLicensingOptionsInformation(this.GetAllOnceActivatedLicenses);
            }
        }

        /// <inheritdoc />
        public void DetachLicensingOptionsObserver(ILicensingOptionsObserver userLevelObserver)
        {
            var identifier = userLevelObserver.LicensingOptionsObserverIdentifier;
            if (!string.IsNullOrEmpty(identifier) &&
                this._licensingOptionsObservers.ContainsKey(identifier))
            {
                // The observer's identifier is cleared so that a later Attach call accepts it
                // again.
                this._licensingOptionsObservers.Remove(userLevelObserver.LicensingOptionsObserverIdentifier);
                userLevelObserver.LicensingOptionsObserverIdentifier = null;
            }
        }

        /// <inheritdoc />
        public void NotifyLicensingOptionsObservers()
        {
            // The cache is re-read from the device before any observer is served, so observers
            // never get data older than this call.
            this.UpdateLicensingData();

            foreach (var licensingOptionsObserver in this._licensingOptionsObservers)
            {
                // The filter is evaluated again for each observer, and each observer receives its
                // own list.
                licensingOptionsObserver.Value.UpdateLicensingOptionsInformation(this.GetAllOnceActivatedLicenses);
            }
        }
        private void InitializeFormattingHelper(ref IFormattingHelper formattingHelper)
        {
            if (formattingHelper == null)
            {
                formattingHelper = new FormattingHelper();
            }
        }

        /// <summary>
        /// Get the license data from the selected option of the requested device.
        /// </summary>
        /// <param name="device">The requested device.</param>
        /// <param name="licenseOption">The license option of the requested license option.</param>
        /// <param name="callerId">optional caller ID to access parameters</param>
        /// <returns>Returns the LicensingData from the selected license option of the requested device.</returns>
        public LicensingData GetLicenseDataFromSpecificDevice(IDevice device, LicenseOption licenseOption, byte callerId = 0)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            // Rejects integer values cast to LicenseOption that the enum does not name.
            if (Enum.IsDefined(typeof(LicenseOption), licenseOption) == false)
            {
                throw new InvalidEnumArgumentException(nameof(licenseOption));
            }

            var devLicensing = device.Licensing;
            if (devLicensing == null)
            {
                Logger?.LogError($"Device {device.DeviceId} has no license information.");
                return null;
            }

            // The option selected by SetOption is state on the licensing object, so selecting and
            // reading run under the lock. Another call through this lock cannot switch the option
            // between the two steps.
            using (new WriteGuard(LockObject, LockTimeoutInMilliseconds))
            {
                try
                {
                    LicensingData result;

                    var timeStamp = (long)(device.TimeStamp?.GetTimeStamp() ?? 0);

                    // The clock date is read once, when the object is created, and later
                    // DateStatus calculations use it.
                    var realTimeClockDate = TimeStampConverter.ConvertToTimeStamp((ulong)timeStamp);
                    result = new LicensingData(licenseOption, realTimeClockDate);

                    // This must come before every getter below, because each getter reports on the
                    // option most recently selected.
                    devLicensing.SetOption((ushort)licenseOption, callerId);
                    result.ActivationDuration = devLicensing.GetActivationDuration(callerId);
                    result.ActivationDate = TimeStampConverter.ConvertToTimeStamp(devLicensing.GetActivationTimeStamp(callerId));
                    result.IsLicenseValid = Convert.ToBoolean(devLicensing.Valid());
                    result.LicensingFlag = devLicensing.Flags(callerId);
                    // Copies the single flag value into the LicensingFlags property, which Refresh
                    // and ValidateLicensingFlags read.
                    result.AppendLicensingFlags(result.LicensingFlag);
                    // Marks the data as read from a device, so ValidateLicensingFlags applies its
                    // full checks instead of the offline shortcut.
                    result.OnLineMode = true;
                    result.NumberOfOptions = devLicensing.GetNumberOfOptions(callerId);
                    result.ValidationCode = devLicensing.GetValidationCode(callerId);
                    result.ErrorCode = devLicensing.GetErrorCode(callerId);
                    return result;
                }
                catch (ValueItemException ex)
                {
                    Logger?.LogError(ex);
                    // The failure is logged and then rethrown, so UpdateLicensingData can reset
                    // the cache.
                    throw;
                }
            }
        }

        /// <summary>
        /// This method returns a string with requested licenses.
        /// </summary>
        /// <param name="requestedOptions">This parameter contains the list to be checked.</param>
        /// <returns>A string will be returned containing all requested licenses.</returns>
        public string GetActivationRequestCodeString(IList<LicenseOption> requestedOptions)
        {
            // A null or empty request produces an empty string, and the device is not queried.
            if (requestedOptions == null || requestedOptions.Count == 0)
            {
                return string.Empty;
            }

            var serialNumber = string.Empty;

            PhysicalAddress ethernetAddress = null;

            try
            {
                // If either read throws ValueItemException, the values stay at their defaults and
                // the result below becomes an empty string.
                serialNumber = this.System?.GetConnectedDevice()?.DeviceTypePlate?.GetSerialNumber();
                ethernetAddress = GetMacAddressForLicensing();
            }
            catch (ValueItemException ex)
            {
                Logger?.LogError(ex);
            }

            var activationRequestCodeString = string.Empty;
            // The string is only built when both the serial number and a MAC address are
            // available.
            if (!string.IsNullOrEmpty(serialNumber)
                && ethernetAddress != null)
            {
                var activationRequestCodes = this.GetActivationRequestCodesOfSelectedOptions(requestedOptions);
                var hardwareKeysConcatenated = this.UseLowerThreeBytesForMacAddress(ethernetAddress);

                // For example, MAC 00-11-22-AA-BB-CC, serial SN1 and one code with value 0x1A2B
                // produce "AABBCC%SN1%00001a2b%".
                activationRequestCodeString = this.GenerateActivationRequestString(hardwareKeysConcatenated, serialNumber, activationRequestCodes).ToString();
            }

            return activationRequestCodeString;
        }

        private PhysicalAddress GetMacAddressForLicensing()
        {
            var ethernetSettings = this.System?.EthernetSettings;
            PhysicalAddress ethernetAddress = null;
            if (ethernetSettings != null)
            {
                try
                {
                    // The HMI port address is tried first. An InvalidParameterValue failure is
                    // ignored so the fallback below can run, and any other result is rethrown.
                    ethernetAddress = ethernetSettings.GetHmiPortMacAddress();
                }
                catch (ValueItemException ex) when (ex.Result == OutputItemResult.InvalidParameterValue)
                {
                }
                // In dual-MAC mode there is no fallback, so a missing HMI port address leaves the
                // result null and the request string empty.
                if (ethernetAddress == null && !ethernetSettings.IsDualMacModeEnabled())
                {
                    ethernetAddress = ethernetSettings.GetMacAddress();
                }
            }

            return ethernetAddress;
        }

        private string UseLowerThreeBytesForMacAddress(PhysicalAddress macAddress)
        {
            var ethernetAddressBytes = macAddress.GetAddressBytes();
            var lowerThreeBytesOfAddress = new byte[3];
            // Takes the last three bytes, so 00-11-22-AA-BB-CC gives "AABBCC". An address shorter
            // than three bytes makes the copy throw.
            Array.Copy(ethernetAddressBytes, ethernetAddressBytes.Length - 3, lowerThreeBytesOfAddress, 0, 3);
            return string.Join("", lowerThreeBytesOfAddress.Select(b => b.ToString("X2")));
        }

        private List<byte[]> GetActivationRequestCodesOfSelectedOptions(IList<LicenseOption> optionsList)
        {
            var activationRequestCodesOfSelectedOptions = new List<byte[]>();

            foreach (var licenseOptions in optionsList)
            {
                // Each call selects the option on the connected device's licensing object before
                // reading its code.
                var activationRequestCode = this.GetActivationRequestCode(licenseOptions);

                // A null code means no licensing object was available. Such options are left out
                // instead of added as empty entries.
                if (activationRequestCode != null)
                {
                    activationRequestCodesOfSelectedOptions.Add(activationRequestCode);
                }
            }

            return activationRequestCodesOfSelectedOptions;
        }

        private StringBuilder GenerateActivationRequestString(
            string macAddressDeviceId,
            string serialNumber,
            List<byte[]> activationRequestCodes)
        {
            var hardwareRequestCodeStringBuilder = new StringBuilder();

            hardwareRequestCodeStringBuilder.Append($"{macAddressDeviceId}%{serialNumber}%");

            foreach (var activationRequestCode in activationRequestCodes)
            {
                // Each code is read as a UInt64 from its first eight bytes in machine byte order,
                // so a code shorter than eight bytes throws. Codes with value zero are left out of
                // the string.
                if (BitConverter.ToUInt64(activationRequestCode, 0) > 0)
                {
                    // "x8" writes lowercase hex padded to at least eight digits, so 0x1A2B becomes
                    // "00001a2b".
                    var hexString = BitConverter.ToUInt64(activationRequestCode, 0).ToString("x8");
                    hardwareRequestCodeStringBuilder.Append($"{string.Format(hexString, "x16")}%");
                }
            }

            return hardwareRequestCodeStringBuilder;
        }

        /// <summary>
        /// Get the license data from the selected option of the connected device.
        /// </summary>
        /// <param name="licenseOption">The license option of the requested license option.</param>
        /// <returns>Returns the LicensingData from the selected license option of the connected device.</returns>
        public LicensingData GetLicenseDataFromConnectedDevice(LicenseOption licenseOption)
        {
            // With no connected device this passes null, and the call throws
            // ArgumentNullException.
            return this.GetLicenseDataFromSpecificDevice(this.ConnectedDevice, licenseOption);
        }

        /// <summary>
        /// Get all license data from the requested device.
        /// </summary>
        /// <param name="device">The requested device.</param>
        /// <returns>Returns the LicensingData from each License option from the requested device.</returns>
        public List<LicensingData> GetAllLicensesFromSpecificDevice(IDevice device)
        {
            var result = new List<LicensingData>();
            // A null device, or a device without licensing, yields an empty list instead of an
            // exception.
            if (device?.Licensing != null)
            {
                // Reads every defined option in turn, and each read takes and releases the shared
                // lock separately.
                foreach (LicenseOption licenseOption in Enum.GetValues(typeof(LicenseOption)))
                {
                    var licenseData = this.GetLicenseDataFromSpecificDevice(device, licenseOption);
                    if (licenseData != null)
                    {
                        result.Add(licenseData);
                    }
                }
            }

            return result;
        }

        /// <inheritdoc />
        public bool ActivateLicenseOnDevice(string activationCode, bool deviceIsConnected, ref int errorCount, ref int totalAmountOfLicenseCount)
        {
            // Splits the string into the segments that GetActivationRequestCodeString produces. A
            // trailing '%' gives an empty last segment, and that segment is ignored for being too
            // short.
            var activationCodeStrings = activationCode.Trim().Split('%');
            this.ActivateEachLicenseFromActivationString(activationCodeStrings, ref totalAmountOfLicenseCount, ref errorCount, deviceIsConnected);
            // The counters are added to and never reset, so the result depends on the values the
            // caller passed in. A caller that passes a non-zero errorCount always gets false.
            return errorCount == 0;
        }

        private void ActivateEachLicenseFromActivationString(string[] activationCodesString, ref int totalAmountOfLicenseCount, ref int errorCount, bool isConnected)
        {
            foreach (string activationString in activationCodesString)
            {
                try
                {
                    // For example, "AABBCC%SN1%00000000deadbeef%" splits into four segments, and
                    // only the third is long enough to be counted.
                    if (activationString.Length > ValidCodeStringLength)
                    {
                        totalAmountOfLicenseCount++;
                        var activationCode = activationString.HexToUInt64();
                        // A segment that parses to zero counts as an error. A value from 1 to
                        // 100000 is counted but neither activated nor treated as an error.
                        if (activationCode == 0)
                        {
                            errorCount++;
                        }
                        else if (activationCode > 100000)
                        {
                            this.ActivateLicenseOnDevice(activationCode, isConnected);
                        }
                    }
                }
                catch (LicensingException)
                {
                    // Only LicensingException is caught here, which is what a failed activation
                    // below throws. Other exceptions from parsing or the device propagate to the
                    // caller.
                    errorCount++;
                }
            }
        }

        private void ActivateLicenseOnDevice(ulong activationCode, bool isConnected)
        {
            // The value is converted back into eight bytes in machine byte order. A failure,
            // including the case where the device is not connected, is turned into an exception so
            // the loop above counts it.
            if (!this.ActivateLicenseOnDevice(BitConverter.GetBytes(activationCode), isConnected))
            {
                throw new LicensingException(StringResources.OptionActivationFailed ?? "");
            }
        }

        /// <summary>
        /// Activates a specific license option by given activation code.
        /// </summary>
        /// <param name="activationCodeBytes">The new ILicensingAttribute of the option.</param>
        /// <param name="deviceIsConnected">Defines if the device is connected.</param>
        /// <param name="callerId">optional caller ID to access parameters</param>
        /// <returns>Returns if the process of activate a license code were successful.</returns>
        public bool ActivateLicenseOnDevice(byte[] activationCodeBytes, bool deviceIsConnected, byte callerId = 0)
        {
            var operationResult = false;

            // Activation is only attempted when the caller says the device is connected and the
            // connected device exposes licensing.
            if (deviceIsConnected && this.Licensing != null)
            {
                if (this.Licensing.Activate(activationCodeBytes))
                {
                    operationResult = true;
                    // A successful activation refreshes the cache and every observer before
                    // returning.
                    this.NotifyLicensingOptionsObservers();
                }
            }

            return operationResult;
        }

        /// <summary>
        /// Get the activation request code for the connected device.
        /// </summary>
        /// <param name="licenseOption">The license option where the activation request code will be.</param>
        /// <returns>The activation request code as bytes.</returns>
        public byte[] GetActivationRequestCode(LicenseOption licenseOption)
        {
            if (this.Licensing == null)
            {
                return null;
            }

            // The option is selected first because the request code is read for the option
            // selected last.
            this.Licensing.SetOption((ushort)licenseOption);
            return this.Licensing.GetActivationRequestCode();
        }

        /// <summary>
        /// Initializes the LicensingDataList within a default state.
        /// </summary>
        private void InitListOfLicensingData()
        {
            // The old entries are unsubscribed and removed first, so when there is no licensing
            // object the cache is left empty.
            this.ResetLicensingData();
            if (this.Licensing==null)
            {
                return;
            }

            foreach (LicenseOption licensingAttributeType in Enum.GetValues(typeof(LicenseOption)))
            {
                // Each entry keeps the device time read here. Refresh does not copy the clock
                // date, so DateStatus uses this value until the cache is rebuilt.
                var optionData = new LicensingData(licensingAttributeType, TimeStampConverter.ConvertToTimeStamp(this.DeviceTimeStamp));

                // Changes to view-bound properties of an entry, including the changes Refresh
                // makes, are forwarded as this manager's PropertyChanged.
                optionData.OnLicenseDataChangedOnViewEvent += this.LicenseDataChangedOnViewHandler;

                this._listOfLicensingData.Add(optionData);
            }
        }

        /// <summary>
        /// Deletes a specific license option.
        /// </summary>
        /// <param name="licenseOption">The license option which will be deleted</param>
        /// <returns>True for success otherwise false.</returns>
        public bool RemoveOption(LicenseOption licenseOption)
        {
            var removed = false;

            if (this.Licensing != null)
            {
                // Select the option first, because ClearOption acts on the option selected last.
                this.Licensing.SetOption((ushort)licenseOption);

                if (this.Licensing.ClearOption())
                {
                    removed = true;

                    this.NotifyLicensingOptionsObservers();
                }
            }

            return removed;
        }

        /// <summary>
        /// Update the license should be called, when power cycle or device is connected/disconnected.
        /// </summary>
        public void UpdateLicensingData()
        {
            try
            {
                if (this.ConnectedDevice != null)
                {
                    // The cache is only built when it is empty. After that the same entries are
                    // updated in place, so bindings to them stay valid.
                    if (!this._listOfLicensingData.Any())
                    {
                        this.InitListOfLicensingData();
                    }

                    try
                    {
                        // The method returns the same list instance it updated, so this assignment
                        // does not replace the cache.
                        this._listOfLicensingData = this.UpdateLicensingDataWithDeviceLicenseInformation();
                    }
                    catch (ValueItemException ex)
                    {
                        Logger?.LogError(ex);
                        // A failed device read empties the cache instead of leaving it partly
                        // updated.
                        this.ResetLicensingData();
                    }
                }
                else
                {
                    this.ResetLicensingData();
                }
            }
            catch (Exception ex) when (ex is ArgumentNullException || ex is NullReferenceException)

            {
                this.ResetLicensingData();
            }
        }

        private void ResetLicensingData()
        {
            // The handler is removed before clearing, so discarded entries no longer raise this
            // manager's PropertyChanged.
            this._listOfLicensingData?.ForEach(licensingData =>
            {
                licensingData.OnLicenseDataChangedOnViewEvent -= this.LicenseDataChangedOnViewHandler;
            });
            this._listOfLicensingData?.Clear();
        }

        private List<LicensingData> UpdateLicensingDataWithDeviceLicenseInformation()
        {
            if (this.Licensing != null)
            {
                foreach (LicenseOption licensingAttributeType in Enum.GetValues(typeof(LicenseOption)))
                {
                    // ConnectedDevice is evaluated again for each option, so every option is read
                    // from whichever device is connected at that moment.
                    var deviceLicenseData = this.GetLicenseDataFromSpecificDevice(this.ConnectedDevice, licensingAttributeType);
                    
                    if (deviceLicenseData != null)
                    {
                        // Options that could not be read are skipped, and their cached entries
                        // keep their previous values.
                        this.RefreshInternalListOfLicensingData(deviceLicenseData);
                    }
                }
            }

            return this._listOfLicensingData;
        }

        private void RefreshInternalListOfLicensingData(LicensingData deviceLicensingData)
        {
            foreach (var internalLicensingData in this._listOfLicensingData)
            {
                // Only the first entry with a matching option is refreshed. If there is no
                // matching entry, for example because the cache was built while no licensing was
                // available, the device data is dropped.
                if (internalLicensingData == null
                    || internalLicensingData.LicenseOption != deviceLicensingData.LicenseOption)
                {
                    continue;
                }

                internalLicensingData.Refresh(deviceLicensingData);
                return;
            }
        }

        /// <summary>
        /// Checks if the given license is available.
        /// </summary>
        /// <param name="licenseOption">The license option to check.</param>
        /// <returns>said license is valid</returns>
        public bool CheckIfLicenseIsValid( LicenseOption licenseOption)
        {
            // Answers from the cache alone without reading the device, so the result is only as
            // recent as the last update.
            return this.GetAllOnceActivatedLicenses.Any(l => l.LicenseOption == licenseOption && l.IsLicenseValid);
        }

        private void LicenseDataChangedOnViewHandler(LicensingData item)
        {
            // The same property name is reported whichever entry or property changed, so listeners
            // have to re-read the whole collection.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LicensingData)));
        }

        private void OnSystemChangedHandler(ICommonSystem system)
        {
            // Any system change triggers a full device re-read and an update of every observer.
            this.NotifyLicensingOptionsObservers();
        }

        #endregion

        #region Dispose Methods

        private void ReleaseEvents()
        {
            // Unsubscribes from every cached entry and empties the cache. Observers stay
            // registered.
            this.ResetLicensingData();

            if (this.System != null)
            {
                this.System.OnSystemChanged -= this.OnSystemChangedHandler;
            }
        }
        /// <inheritdoc />
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose all used objects from the class.
        /// </summary>
        /// <param name="calledFromDispose">return if class is already disposed</param>
        protected virtual void Dispose(bool calledFromDispose)
        {
            if (this._disposed)
            {
                return;
            }
            // Other objects are only touched when Dispose is called directly. The finalizer path
            // only sets the disposed flag.
            if (calledFromDispose)
            {
                this.ReleaseEvents();
            }

            this._disposed = true;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="LicensingOptionsManagerBase"/> class.
        /// </summary>
        ~LicensingOptionsManagerBase()
        {
            this.Dispose(false);
        }

        #endregion
    }
}
