using Ixmeto.G5.ApplicationLogic.Base.System;
using System;

namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator;

/// <summary>
/// Signature that informs about a property change that has not been completed yet.
/// </summary>
/// <param name="sender">Sender of the event.</param>
/// <param name="nameOfProperty">Property name.</param>
    public delegate void SettingsChangingEventHandler(object? sender, string nameOfProperty);

/// <summary>
/// Signature that informs about a finished settings change.
/// </summary>
/// <param name="sender">Sender of the event.</param>
/// <param name="nameOfProperty">Property name.</param>
    public delegate void SettingsChangedEventHandler(object? sender, string nameOfProperty);

/// <summary>
/// Informs about a property setter that has been finished due to property.
/// </summary>
/// <param name="nameOfProperty">Property.</param>
    public delegate void PropertySetterFinishedEventHandler(string nameOfProperty);

/// <summary>
/// Signature informs about system initialization States
/// </summary>
/// <param name="systemInitializationInProgress">Flag if the system initialization is in progress.</param>
    public delegate void SystemInitializationProgressChangedHandler(bool systemInitializationInProgress);

/// <summary>
/// Represents an interface to set all properties of a function generator waveform.
/// </summary>
public interface IFuncGenSettings : IDisposable
{
    /// <summary>
    /// Will be invoked if a setter has been invoked but still not completed its action.
    /// </summary>
    event SettingsChangingEventHandler? SettingsChanging;

    /// <summary>
    /// Will be invoked if a setter has been finished.
    /// </summary>
    event SettingsChangedEventHandler? SettingsChanged;

    /// <summary>
    /// Will be invoked if a setter has been finished.
    /// </summary>
    event PropertySetterFinishedEventHandler? PropertySetterFinished;

    /// <summary>
    /// Will be invoked if a system initialization in progress has been changed.
    /// </summary>
    event SystemInitializationProgressChangedHandler? SystemInitializationProgressChanged;

    /// <summary>
    /// Reflects the current online/offline mode of the function settings.
    /// </summary>
    bool IsOfflineMode { get; set; }

    /// <summary>
    /// Represents the constraints of the system the function generator waveform is applied to.
    /// </summary>
    ISystemConstraints SystemConstraints { get; }

    /// <summary>
    /// The booting system object.
    /// </summary>
    ISystem System { get; }

    /// <summary>
    /// Represents the version of the saved <see cref="IFuncGenCurveSettings"/> or <see cref="IFuncGenSequenceSettings"/>.
    /// </summary>
    Version SettingsVersion { get; set; }

    /// <summary>
    /// Initialize the system
    /// </summary>
    void InitializeSystem();

    /// <summary>
    /// Load all <see cref="IFuncGenSettings"/> to current settings.
    /// </summary>
    /// <param name="settingsToLoad">The settingsto load.</param>
    void LoadSettings(IFuncGenSettings settingsToLoad);
}
