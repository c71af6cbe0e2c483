using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;

/// <summary>
/// Signature that informs about a licence change; the flag tells whether a device was connected
/// when the change happened.
/// </summary>
public delegate void LicenseChangedHandler(bool deviceIsConnected);

/// <summary>
/// Interface <see cref="ILicensingOptionsManager"/> represents all available methods of <see cref="LicensingOptionsManager"/>
/// </summary>
public interface ILicensingOptionsManager : IDisposable, ILicensingOptionsSubject
{
    /// <summary>
    /// Raised when a property of the manager changes, so bound views can refresh.
    /// </summary>
    event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Gets all licenses of a G5 device which were successfully activated ever. So not all available options.
    /// </summary>
    List<LicensingData> GetAllOnceActivatedLicenses { get; }

    /// <summary>
    /// Gets all defined licenses for showing in gui.
    /// </summary>
    IEnumerable<LicensingData> GetAllDefinedLicenses { get; }

    /// <summary>
    /// Activates a licence from raw activation code bytes. The flag tells whether a device is
    /// connected; callerId defaults to 0 when no caller priority is needed. Returns true on
    /// success, otherwise false.
    /// </summary>
    bool ActivateLicenseOnDevice(byte[] activationCodeBytes, bool deviceIsConnected, byte callerId = 0);

    /// <summary>
    /// Activates a licence from an activation code string. Both counters are passed by reference
    /// and written back, so the caller keeps running totals across several codes. Returns true on
    /// success, otherwise false.
    /// </summary>
    bool ActivateLicenseOnDevice(string activationCode, bool deviceIsConnected, ref int errorCount, ref int totalAmountOfLicenseCount);

    /// <summary>
    /// Gets the activation request code.
    /// </summary>
    /// <returns>The activation request code.</returns>
    /// <param name="licenseOption">The license option</param>
    byte[] GetActivationRequestCode(LicenseOption licenseOption);

    /// <summary>
    /// Gets the a string from the several activation request codes with spaces, for being human readable.
    /// </summary>
    /// <returns>The informal activation request code as string.</returns>
    /// <param name="requestList">A list with the <see cref="LicenseOption"/>s.</param>
    string GetActivationRequestCodeString(IList<LicenseOption> requestList);

    /// <summary>
    /// Gets the licence properties based on license option.
    /// </summary>
    /// <returns>Licence properties after reading.</returns>
    /// <param name="licenseOption">License option.</param>
    LicensingData GetLicenseDataFromConnectedDevice(LicenseOption licenseOption);

    /// <summary>
    /// Gets the licence properties based on license option for a specific device.
    /// </summary>
    /// <returns>Licence properties after reading.</returns>
    /// <param name="device">Device.</param>
    /// <param name="licenseOption">License option.</param>
    /// <param name="callerId">CallerID for the method with highest priority. Only important for the overnext method.</param>
    LicensingData GetLicenseDataFromSpecificDevice(IDevice device, LicenseOption licenseOption, byte callerId);

    /// <summary>
    /// Gets all activated licence properties.
    /// </summary>
    /// <param name="device">Device.</param>
    /// <returns>All activated licence properties after reading.</returns>
    List<LicensingData> GetAllLicensesFromSpecificDevice(IDevice device);

    /// <summary>
    /// Removes an option. The option needs to be activated.
    /// </summary>
    /// <returns><c>true</c>, if option was removed, <c>false</c> otherwise.</returns>
    /// <param name="option">Option.</param>
    bool RemoveOption(LicenseOption option);

    /// <summary>
    /// Update licensing data in cache.
    /// </summary>
    void UpdateLicensingData();

    /// <summary>
    /// Checks if license is valid.
    /// </summary>
    /// <param name="licenseOption"><see cref="LicenseOption"/>.</param>
    /// <returns>true if license is in manager and valid, otherwise false.</returns>
    bool CheckIfLicenseIsValid(LicenseOption licenseOption);
}

/// <summary>
/// Represents all properties necessary to be able to manage the licensing.
/// </summary>
public interface ILicensingProperties
{
    /// <summary>
    /// Gets or sets the activation date.
    /// </summary>
    /// <value>The activation date.</value>
    DateTime ActivationDate { get; set; }

    /// <summary>
    /// Gets or sets the duration of the activation.
    /// </summary>
    /// <value>The duration of the activation.</value>
    uint ActivationDuration { get; set; }

    /// <summary>
    /// Gets or sets the activation request code, which is necessary to check.
    /// </summary>
    /// <value>The activation request code.</value>
    byte[] ActivationRequestCode { get; set; }

    /// <summary>
    /// Gets or sets the error code.
    /// </summary>
    /// <value>The error code.</value>
    LicensingResult ErrorCode { get; set; }

    /// <summary>
    /// Gets or sets the licensing flag.
    /// </summary>
    /// <value>The licensing flag.</value>
    LicensingFlags LicensingFlag { get; set; }

    /// <summary>
    /// Gets or sets the number of options within the device.
    /// </summary>
    /// <value>The number of options.</value>
    ushort NumberOfOptions { get; set; }

    /// <summary>
    /// Gets or sets the license option.
    /// </summary>
    /// <value>The license option.</value>
    LicenseOption LicenseOption { get; set; }

    /// <summary>
    /// Gets or sets the transfer request code, which is necessary to request transfer informations.
    /// </summary>
    /// <value>The transfer request code.</value>
    byte[] TransferRequestCode { get; set; }

    /// <summary>
    /// Will be true if the licensing is valid.
    /// </summary>
    bool IsLicenseValid { get; }

    /// <summary>
    /// Validation code array of bytes
    /// </summary>
    byte[] ValidationCode { get; set; }
}
