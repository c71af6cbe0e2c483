using Ixmeto.Common.Logging;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.Base.System.BatControl.Enum;
using Ixmeto.G5.Resources;
using Ixmeto.G5.Resources.Resources;
using ErrorCode = Ixmeto.G5.ApplicationLogic.Base.System.BatControl.BatControlBatteryConfig.ErrorCode;

namespace Ixmeto.G5.ApplicationLogic.BatteryConfig;
/// <summary>
/// Represents a battery configurator 
/// </summary>
public class BatteryConfigurator : IBatteryConfigurator
{
    #region ctor.

    /// <summary>
    /// Constructor for BatteryConfigurator class
    /// </summary>
    /// <param name="system">A system to get battery ID</param>
    /// <param name="loggingWrapper">A logging wrapper</param>
    public BatteryConfigurator(
        ISystem system,
        ILoggingWrapper loggingWrapper)
    {
        // Each public method here resets ConfigurationState and returns it, so the result of a
        // call is only valid until the next call.
        _system = system ?? throw new ArgumentNullException(nameof(system), $"{nameof(system)} is null.");

        if (loggingWrapper == null)
        {
            throw new ArgumentNullException(nameof(loggingWrapper), $"{nameof(loggingWrapper)} is null.");
        }
        _logger = loggingWrapper.Logger ?? throw new ArgumentNullException(nameof(loggingWrapper.Logger), $"{nameof(loggingWrapper.Logger)} is null.");
    }

    #endregion ctor.

    #region Variables

    private readonly ILogging _logger;
    private readonly ISystem _system;
    #endregion Variables

    #region Properties

    /// <summary>
    /// Gets the result of last device operation as <see cref="ConfigurationState"/>
    /// </summary>
    public ConfigurationState ConfigurationState { get; private set; } = new ConfigurationState();
    #endregion Properties

    #region Methods

    /// <summary>
    /// Writes a battery to physical device
    /// </summary>
    /// <param name="battery">The battery to be configured to device</param>
    public ConfigurationState WriteToDevice(Battery battery)
    {
        if (battery == null)
        {
            throw new ArgumentNullException(nameof(battery), $"{nameof(battery)} is null.");
        }

        // A new state is made per call so a failed earlier write cannot leak into this result.
        this.ConfigurationState = new ConfigurationState();

        // When disconnected, IsSystemConnected has already marked the state failed, so it is
        // returned without touching the device.
        if (!IsSystemConnected())
        {
            return this.ConfigurationState;
        }

        // Throws InvalidOperationException when either control is null; that exception is not
        // turned into a failed state.
        EnsureSystemDependencies();

        ExecuteWithValueItemExceptionHandling(() =>
        {
            DoWriteBatteryToDevice(battery);
        }, StringResources.BatteryConfigWritingBatteryToDevice);

        return this.ConfigurationState;
    }

    /// <summary>
    /// Changes the battery state to the state passed in the parameter
    /// </summary>
    /// <param name="opState"></param>
    /// <returns></returns>
    public ConfigurationState ChangeOperationState(BatteryConfigOperationState opState)
    {
        this.ConfigurationState = new ConfigurationState();

        if (!IsSystemConnected())
        {
            return this.ConfigurationState;
        }

        EnsureSystemDependencies();

        ExecuteWithValueItemExceptionHandling(() =>
        {
             _system.BatControlBatteryConfig.SetBatteryOperationState(opState);
        }, StringResources.BatteryConfigChangeBatteryState);

        return this.ConfigurationState;
    }

    /// <summary>
    /// Gets the saved battery config error code
    /// </summary>
    public ErrorCode GetConfigurationError()
    {
        // int.MaxValue stands for "no code read"; it is returned when disconnected or when reading
        // throws a ValueItemException.
        ErrorCode errorCode = (ErrorCode)int.MaxValue; // set to something that does not make sense

        this.ConfigurationState = new ConfigurationState();

        if (!IsSystemConnected())
        {
            return errorCode;
        }

        EnsureSystemDependencies();

        ExecuteWithValueItemExceptionHandling(() =>
        {
             errorCode = _system.BatControlBatteryConfig.GetErrorCode();
        },  StringResources.BatteryConfigGetErrorCodeFromDevice);

        return errorCode;
    }

    /// <summary>
    /// Applies the settings of the given battery instance on the device. Of protected, so that the concrete implementation can be changed e.g. in a test environment.
    /// </summary>
    /// <param name="battery"></param>
    protected virtual void DoWriteBatteryToDevice(Battery battery)
    {
        // Values are written one by one in this order; a ValueItemException partway leaves the
        // earlier values already on the device.
        var bConfig = _system.BatControlBatteryConfig;

        bConfig.SetBatteryName(battery.BatteryName);
        bConfig.SetNominalVoltage(battery.NominalVoltage);
        bConfig.SetRatedCapacity(battery.RatedCapacity);
        bConfig.SetVoltageMax(battery.VoltageMax);
        bConfig.SetVoltageMin(battery.VoltageMin);
        bConfig.SetCurrentMax(battery.CurrentMax);
        bConfig.SetCurrentMin(battery.CurrentMin);
        bConfig.SetPowerMax(battery.PowerMax);
        bConfig.SetPowerMin(battery.PowerMin);
        bConfig.SetMaxVoltageErrorLevel(battery.MaxVoltageErrorLevel);
        bConfig.SetMinVoltageErrorLevel(battery.MinVoltageErrorLevel);
        bConfig.SetMaxCurrentErrorLevel(battery.MaxCurrentErrorLevel);
        bConfig.SetMinCurrentErrorLevel(battery.MinCurrentErrorLevel);
        bConfig.SetMaxPowerErrorLevel(battery.MaxPowerErrorLevel);
        bConfig.SetMinPowerErrorLevel(battery.MinPowerErrorLevel);
    }

    /// <summary>
    /// Helper function. Executes the passed action within a try/catch block (if the System is connected).
    /// Logs the message to the logger in the case of a ValueItemException.
    /// </summary>
    /// <param name="action"></param>
    /// <param name="contextMessage"></param>
    protected virtual void ExecuteWithValueItemExceptionHandling(Action action, string contextMessage)
    {
        // Success is only marked when the whole action finished; other exception types go to the
        // caller with the state left unchanged.
        try
        {
            action.Invoke();
            this.ConfigurationState.Succeed();
        }
        catch (ValueItemException valueItemException)
        {
            _logger.LogDebug(contextMessage);
            _logger.LogError(valueItemException);
            // The message holds the context text and the device message, e.g. "<context> Internal
            // error message: <detail>".
            this.ConfigurationState.Fail(contextMessage + " Internal error message: " + string.Format(valueItemException.Message));
        }
    }

    /// <summary>
    /// Checks if the system is connected.
    /// </summary>
    /// <returns>True if the system is connected, otherwise false.</returns>
    protected virtual bool IsSystemConnected()
    {
        // Marks the current state failed as a side effect, so callers must reset
        // ConfigurationState before calling this.
        if (!_system.IsConnected)
        {
            this.ConfigurationState.Fail(StringResources.EstablishConnectionRequired);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Ensures that the system has the required dependencies.
    /// </summary>
    protected virtual void EnsureSystemDependencies()
    {
        // Both controls are required, even for battery config calls that use only
        // BatControlBatteryConfig.
        EnsureSystemBatteryConfig();
        EnsureSystemSequenceRun();
    }

    private void EnsureSystemBatteryConfig()
    {
        if (_system.BatControlBatteryConfig == null)
        {
            throw new InvalidOperationException($"{nameof(_system.BatControlBatteryConfig)} is null.")
            { Data = { [nameof(System)] = _system } };
        }
    }

    private void EnsureSystemSequenceRun()
    {
        if (_system.BatControlSequenceRun == null)
        {
            throw new InvalidOperationException($"{nameof(_system.BatControlSequenceRun)} is null.")
            { Data = { [nameof(System)] = _system } };
        }
    }

    #endregion Methods
}

/// <summary>
/// ConfigurationState represents the results of a configuration instruction to the device
/// </summary>
public class ConfigurationState
{
    /// <summary>
    /// Gets if the last operation executed was successful
    /// </summary>
    public bool IsSuccess
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets message of the last state
    /// </summary>
    public string Message
    {
        get;
        private set;
    }

    /// <summary>
    /// Mark the last state as succeed
    /// </summary>
    public void Succeed()
    {
        IsSuccess = true;
        Message = string.Empty;
    }

    /// <summary>
    /// Mark the last state as failed
    /// </summary>
    /// <param name="message">Message to be displayed for the error</param>
    public void Fail(string message)
    {
        IsSuccess = false;
        Message = message;
    }
}
