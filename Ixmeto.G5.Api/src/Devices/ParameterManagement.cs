using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using System;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.System;
using Ixmeto.G5.Api.Devices.Internals;

namespace Ixmeto.G5.Api.Devices
{
  /// <summary>
  /// Implements the parameter management.
  /// </summary>
  public class ParameterManagement : ApiBase
  {
    /// <summary>
    /// Taken once at construction; it does not follow a later change of the worker's device.
    /// </summary>
    private IParameterManagement Manager { get; }

    /// <summary>
    /// Stores the G5 parameter settings in an non volatile user memory location.
    /// <para> In order to store all parameter settings successful </para>
    /// - there must be no incident present 
    /// - there should be no failsafe problem (active ESTOP) 
    /// - there must be no resync event in operation (PLO error) 
    /// The largest ID <c>G5Declarations.ObjDicComIndexCommandInterface</c> represented by <see cref="IndexOfCommandInterface"/>
    /// is used to store all parameter settings in flash memory. This index may be updated in the next firmware release.
    /// </summary>
    /// <returns><c>true</c> on success</returns>
    public bool StoreSettings()
    {
      // Success depends on the device state; the false or exception cases come from the manager.
      ThrowExceptionIfNotInitialized();
      try
      {
        // The device may refuse to store while an incident, an active emergency stop or a resync
        // is present.
        return Manager.StoreSettings(CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Trigger a device reset and wait till device is available after reset before you can
    /// use this function again
    /// </summary>
    public bool LoadSettings()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        // The summary says this resets the device; wait until it is back before calling again.
        return Manager.LoadSettings(CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Deletes the stored user settings
    /// </summary>
    public bool DeleteSettings()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Manager.DeleteSettings(CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Stores the factory default in an non volatile user memory
    /// location.
    /// Overrides the previous user's settings.
    /// </summary>
    /// <returns>true on success</returns>
    public bool StoreFactoryDefaultSettings()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Manager.StoreFactoryDefaultSettings(CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Loads the factory default and sync the device.
    /// </summary>
    /// <returns>true on success</returns>
    public bool LoadFactoryDefaultSettings()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Manager.LoadFactoryDefaultSettings(CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Loads the factory default except adjustments (i.e. calibration 1-10V for
    /// actual values and analog set values).
    /// Does not sync the device.
    /// </summary>
    public bool LoadFactoryDefaultSettingsWithoutAdjustments()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        // Unlike LoadFactoryDefaultSettings this does not sync the device.
        return Manager.LoadFactoryDefaultSettingsWithoutAdjustments(CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Checks whether factory default settings are stored on G5.
    /// </summary>
    /// <returns>true if present, otherwise false</returns>
    public bool HasFactoryDefaultSettings()
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Manager.HasFactoryDefaultSettings(CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Stores the user settings in an non volatile user memory location.
    /// </summary>
    /// <param name="settingsId">
    /// The settings index where to store, range is [0; @<c>MaxUserSettings</c>-1]
    /// </param>
    /// <returns>true on success</returns>
    public bool StoreUserSettings(ushort settingsId)
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        // settingsId is passed on without a check here; the range is enforced, if at all, by the
        // manager.
        return Manager.StoreUserSettings(settingsId, CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Loads the user settings and sync with the device.
    /// </summary>
    /// <param name="settingsId">
    /// The settings index to load, range is [0; @<c>MaxUserSettings</c>-1]
    /// </param>
    /// <returns>true on success</returns>
    public bool LoadUserSettings(ushort settingsId)
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Manager.LoadUserSettings(settingsId, CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Loads the user settings skipping calibration values and sync without reset.
    /// </summary>
    /// <param name="settingsId">
    /// The settings index to load, range is [0; @<c>MaxUserSettings</c>-1]
    /// </param>
    /// <returns>true on success</returns>
    public bool LoadUserSettingsWithoutAdjustments(ushort settingsId)
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        // Calibration values are skipped and the sync happens without a reset.
        return Manager.LoadUserSettingsWithoutAdjustments(settingsId, CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Deletes the stored user settings.
    /// </summary>
    /// <param name="settingsId">
    /// The settings index to delete, range is [0; @<c>MaxUserSettings</c>-1]
    /// </param>
    /// <returns>true on success</returns>
    public bool DeleteUserSettings(ushort settingsId)
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Manager.DeleteUserSettings(settingsId, CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Checks whether entry user settings are stored on G5.
    /// </summary>
    /// <param name="settingsId">
    /// The entry index of user settings, range is [0; <c>MaxUserSettings</c>-1]
    /// </param>
    /// <returns>true if present, otherwise false</returns>
    public bool HasUserSettings(ushort settingsId)
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        return Manager.HasUserSettings(settingsId, CallerId);
      }
      catch (Exception exc)
      {
        throw LogAndWrapException(exc);
      }
    }

    /// <summary>
    /// Constructor hidden
    /// </summary>
    private ParameterManagement()
    { }

    /// <summary>
    /// The worker's device must not be null, because its parameter management is read at once.
    /// </summary>
    internal ParameterManagement(DeviceWorker worker, ILogging logger) : base(logger)
    {
      Manager = worker.GetIParameterManagement();
    }

    protected internal override void SetConnection(bool connected, byte callerId)
    {
      // Only a flag is set; the manager is kept and used again after reconnecting.
      Initialized = connected;
      CallerId = callerId;
    }
  }
}
