using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
  /// <summary>
  /// This class supports the fan control.
  /// </summary>
  public sealed class DeviceFanControl : DataMonitoring, IDeviceFanControl, IDeviceFanControlMonitoring
  {
    /// <summary>
    /// These three items stay null after a failed initialization; the methods that use them pass
    /// them on without a null check.
    /// </summary>
    private IDeviceObjectItem _hmiTemperatureOffsetObjectItem = null;
    private IDeviceObjectItem _actualTemperatureInputAllFansObjectItem = null;
    private IDeviceObjectItem _externalFanFrequencyObjectItem = null;

    /// <summary>
    /// Outer key is the fan mount, inner key the function object; each inner dictionary holds the
    /// five items of one mount.
    /// </summary>
    private readonly Dictionary<FanMountType, Dictionary<EFunctionObject, IDeviceObjectItem>> _fanObjectItems = new Dictionary<FanMountType, Dictionary<EFunctionObject, IDeviceObjectItem>>();
    /// <summary>
    /// Each sensor location maps to a dictionary that holds exactly one offset item.
    /// </summary>
    private readonly Dictionary<TemperatureSensorLocation, Dictionary<EFunctionObject, IDeviceObjectItem>> _temperatureOffsetObjectItems = new Dictionary<TemperatureSensorLocation, Dictionary<EFunctionObject, IDeviceObjectItem>>();

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceFanControl"/> class to control the fans of the G5 device.
    /// </summary>
    /// <param name="valueItemFactory">The value item factory.</param>
    /// <param name="valueItemHelper">The value item helper.</param>
    /// <param name="topConIo">The TopCon IO.</param>
    /// <param name="deviceType">The device type.</param>
    /// <param name="deviceId">The device identifier.</param>
    /// <param name="boardId">The board identifier.</param>
    private DeviceFanControl(ValueItemFactoryBase valueItemFactory, 
      IValueItemHelper valueItemHelper, 
      ITopConIo topConIo,
      G5DeviceType deviceType, 
      ushort deviceId, 
      ushort boardId) 
      : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
    {
      // A failed initialization is not reported here; the instance is still created, and the
      // lookups then return null, so the fan calls throw ValueItemException.
      InitObjectItems();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceFanControl"/> class to control the fans of the G5 device.
    /// </summary>
    /// <param name="valueItemFactory">The value item factory.</param>
    /// <param name="valueItemHelper">The value item helper.</param>
    /// <param name="topConIo">The TopCon IO.</param>
    /// <param name="device">The device.</param>
    public DeviceFanControl(ValueItemFactoryBase valueItemFactory,
      IValueItemHelper valueItemHelper,
      ITopConIo topConIo,
      IDevice device)
      : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
    {
    }

    /// <summary>
    /// Tries to retrieve the temperature input of all fans.
    /// </summary>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The temperature input of all fans in degrees Celsius.</returns>
    public float GetTemperatureInputAllFans(byte callerId)
    {
      // Stays 0 if ReadValue does not change it, so a return of 0 alone does not show that a value
      // was read.
      float temperatureInputAllFans = 0.0f;
      ReadValue(_actualTemperatureInputAllFansObjectItem, ref temperatureInputAllFans, callerId);

      return temperatureInputAllFans;
    }

    /// <summary>
    /// Tries to retrieve the minimum fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The minimum fan speed in percentage (0..100).</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public float GetMinimumFanSpeed(FanMountType fanMountType, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMinimumFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        // Also thrown for an unknown mount type or when initialization failed, because the lookup
        // returns null in both cases.
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      float minimumFanSpeed = 0.0F;
      ReadValue(objectItem, ref minimumFanSpeed, callerId);

      return minimumFanSpeed;
    }

    /// <summary>
    /// Tries to set the minimum fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="fanSpeed">The minimum fan speed in percentage (0..100).</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns><c>true</c> if the minimum fan speed was successfully set and <c>false</c> otherwise.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public bool SetMinimumFanSpeed(FanMountType fanMountType, float fanSpeed, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMinimumFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      // The value is passed on without range checks; the documented 0..100 range is not enforced
      // here.
      WriteValue(objectItem, fanSpeed, callerId);

      // Always true once the write returns; a failed write can only show as an exception from
      // WriteValue.
      return true;
    }

    /// <summary>
    /// Tries to retrieve the maximum fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The maximum fan speed in percentage (0..100).</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public float GetMaximumFanSpeed(FanMountType fanMountType, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMaximumFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      float maximumFanSpeed = 0.0F;
      ReadValue(objectItem, ref maximumFanSpeed, callerId);

      return maximumFanSpeed;
    }

    /// <summary>
    /// Tries to set the maximum fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="fanSpeed">The maximum fan speed in percentage (0..100).</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns><c>true</c> if the maximum fan speed was successfully set and <c>false</c> otherwise.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public bool SetMaximumFanSpeed(FanMountType fanMountType, float fanSpeed, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMaximumFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      WriteValue(objectItem, fanSpeed, callerId);

      // As with the other setters, false is never returned.
      return true;
    }

    /// <summary>
    /// Tries to retrieve the minimum fan temperature.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The minimum fan temperature in degrees Celsius".</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public float GetMinimumFanTemperature(FanMountType fanMountType, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMinimumFanTemperatureDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      float minimumFanTemperature = 0.0F;
      ReadValue(objectItem, ref minimumFanTemperature, callerId);

      return minimumFanTemperature;
    }

    /// <summary>
    /// Tries to set the minimum fan temperature.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="temperature">The minimum fan temperature in degrees Celsius.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns><c>true</c> if the minimum fan temperature was successfully set and <c>false</c> otherwise.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public bool SetMinimumFanTemperature(FanMountType fanMountType, float temperature, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMinimumFanTemperatureDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      // Not compared with the maximum fan temperature; keeping minimum below maximum is left to
      // the caller or the device.
      WriteValue(objectItem, temperature, callerId);

      return true;
    }

    /// <summary>
    /// Tries to retrieve the maximum fan temperature.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The maximum fan temperature in degrees Celsius".</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public float GetMaximumFanTemperature(FanMountType fanMountType, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMaximumFanTemperatureDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      float maximumFanTemperature = 0.0F;
      ReadValue(objectItem, ref maximumFanTemperature, callerId);

      return maximumFanTemperature;
    }

    /// <summary>
    /// Tries to set the maximum fan temperature.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="temperature">The maximum fan temperature in degrees Celsius.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns><c>true</c> if the maximum fan temperature was successfully set and <c>false</c> otherwise.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public bool SetMaximumFanTemperature(FanMountType fanMountType, float temperature, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMaximumFanTemperatureDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      // Not compared with the minimum fan temperature.
      WriteValue(objectItem, temperature, callerId);

      return true;
    }

    /// <summary>
    /// Tries to retrieve the fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The fan speed in percentage (0..100).</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for command execution.</exception>
    public float GetFanSpeed(FanMountType fanMountType, byte callerId)
    {
      IDeviceObjectItem objectItem = GetFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      float fanSpeed = 0.0F;
      ReadValue(objectItem, ref fanSpeed, callerId);

      return fanSpeed;
    }

    /// <summary>
    /// Tries to retrieve the temperature offset of a certain temperature sensor.
    /// </summary>
    /// <param name="temperatureSensor">The temperature sensor.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The temperature offset in degrees Celsius.</returns>
    public float GetTemperatureOffset(TemperatureSensorLocation temperatureSensor, byte callerId)
    {
      IDeviceObjectItem objectItem = GetTemperatureOffsetDeviceObjectItem(temperatureSensor);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      float temperatureOffset = 0.0F;
      ReadValue(objectItem, ref temperatureOffset, callerId);

      return temperatureOffset;
    }

    /// <summary>
    /// Tries to retrieve the temperature offset of HMI.
    /// </summary>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The temperature offset in degrees Celsius.</returns>
    public float GetHmiTemperatureOffset(byte callerId)
    {
      float temperatureOffset = 0.0F;
      // Not checked for null, unlike the per-mount items, so a failed initialization shows up
      // inside ReadValue.
      ReadValue(_hmiTemperatureOffsetObjectItem, ref temperatureOffset, callerId);

      return temperatureOffset;
    }

    /// <summary>
    /// Tries to set the temperature offset of HMI.
    /// </summary>
    /// <param name="offset">The temperature offset in degrees Celsius.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns><c>true</c> if the temperature offset of HMI was successfully set and <c>false</c> otherwise.</returns>
    public bool SetHmiTemperatureOffset(float offset, byte callerId)
    {
      // Always returns true after the write; the value is not range-checked.
      WriteValue(_hmiTemperatureOffsetObjectItem, offset, callerId);

      return true;
    }

    /// <summary>
    /// Tries to retrieve the external fan frequency.
    /// </summary>
    /// <param name="callerId">The CallerId.</param>
    /// <returns>The external fan frequency in Hz.</returns>
    public float GetExternalFanFrequency(byte callerId)
    {
      float externalFanFrequency = 0.0F;
      ReadValue(_externalFanFrequencyObjectItem, ref externalFanFrequency, callerId);

      return externalFanFrequency;
    }

    /// <summary>
    /// Tries to set the external fan frequency.
    /// </summary>
    /// <param name="frequency">The external fan frequency in Hz.</param>
    /// <param name="callerId">The CallerId.</param>
    /// <returns><c>true</c> if the external fan frequency was successfully set and <c>false</c> otherwise.</returns>
    public bool SetExternalFanFrequency(float frequency, byte callerId)
    {
      // Always returns true after the write; the frequency is not range-checked.
      WriteValue(_externalFanFrequencyObjectItem, frequency, callerId);

      return true;
    }

    /// <summary>
    /// Gets the value item of the temperature input of all fans.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    public ValueItem GetTemperatureInputAllFansValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      return GetValueItem(_actualTemperatureInputAllFansObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the value item of the minimum fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for value item creation.</exception>
    public ValueItem GetMinimumFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMinimumFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      // Returns the value item for the same object as GetMinimumFanSpeed, so both see the same
      // device value.
      return GetValueItem(objectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the value item of the maximum fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for value item creation.</exception>
    public ValueItem GetMaximumFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMaximumFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      return GetValueItem(objectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the value item of the minimum fan temperature.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for value item creation.</exception>
    public ValueItem GetMinimumFanTemperatureValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMinimumFanTemperatureDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      return GetValueItem(objectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the value item of the maximum fan temperature.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for value item creation.</exception>
    public ValueItem GetMaximumFanTemperatureValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      IDeviceObjectItem objectItem = GetMaximumFanTemperatureDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      return GetValueItem(objectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the value item of the fan speed.
    /// </summary>
    /// <param name="fanMountType">Type of the fan mount.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    /// <exception cref="ValueItemException">Thrown if ObjectItem is not supported for value item creation.</exception>
    public ValueItem GetFanSpeedValueItem(FanMountType fanMountType, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      IDeviceObjectItem objectItem = GetFanSpeedDeviceObjectItem(fanMountType);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      return GetValueItem(objectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the value item of temperature offset of a certain temperature sensor.
    /// </summary>
    /// <param name="temperatureSensor">The temperature sensor.</param>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    public ValueItem GetTemperatureOffsetValueItem(TemperatureSensorLocation temperatureSensor, IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      IDeviceObjectItem objectItem = GetTemperatureOffsetDeviceObjectItem(temperatureSensor);
      if (objectItem == null)
      {
        throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
      }

      return GetValueItem(objectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Gets the value item of the temperature offset of HMI.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The value item.</returns>
    public ValueItem GetHmiTemperatureOffsetValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      return GetValueItem(_hmiTemperatureOffsetObjectItem, updateFrequency, callerId);
    }

    /// <summary>
    /// Tries to retrieve the value item of the external fan frequency.
    /// </summary>
    /// <param name="updateFrequency">The update frequency.</param>
    /// <param name="callerId">The caller id.</param>
    /// <returns>The external fan frequency value item in Hz.</returns>
    public ValueItem GetExternalFanFrequencyValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
    {
      return GetValueItem(_externalFanFrequencyObjectItem, updateFrequency, callerId);
    }

    /// <inheritdoc/>
    public override bool InitObjectItems()
    {
      // Clears the old state first; without this, calling the method a second time would fail on
      // Dictionary.Add with an ArgumentException for the mount and location keys that already
      // exist.
      ResetObjectItems();

      const EFunctionsGroups functionGroup = EFunctionsGroups.FanControl;

      DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

      // Only ArgumentException and ValueItemException are caught; any other exception leaves the
      // items filled up to the failing step.
      Exception initException = null;
      try
      {
        _hmiTemperatureOffsetObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.TemperatureOffsetHMI);
        _actualTemperatureInputAllFansObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.TemperatureInputAllFans);

        Dictionary<EFunctionObject, IDeviceObjectItem> fanStaticObjectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();

        EFunctionObject curObjectId = EFunctionObject.FanSpeedMinimumFanStatic;
        IDeviceObjectItem curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        // Dictionary.Add throws ArgumentException on a duplicate key; that exception is caught
        // below like a failed lookup.
        fanStaticObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanSpeedMaximumFanStatic;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanStaticObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanTemperatureMinimumFanStatic;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanStaticObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanTemperatureMaximumFanStatic;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanStaticObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanSpeedActualSpeedFanStatic;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanStaticObjectItems.Add(curObjectId, curObjectItem);

        // A mount entry is added only after all five of its items were found, so a lookup never
        // sees a half-filled mount.
        _fanObjectItems.Add(FanMountType.Static, fanStaticObjectItems);


        Dictionary<EFunctionObject, IDeviceObjectItem> fanOptionalObjectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();

        curObjectId = EFunctionObject.FanSpeedMinimumFanOptional;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanOptionalObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanSpeedMaximumFanOptional;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanOptionalObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanTemperatureMinimumFanOptional;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanOptionalObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanTemperatureMaximumFanOptional;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanOptionalObjectItems.Add(curObjectId, curObjectItem);

        curObjectId = EFunctionObject.FanSpeedActualSpeedFanOptional;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        fanOptionalObjectItems.Add(curObjectId, curObjectItem);

        _fanObjectItems.Add(FanMountType.Optional, fanOptionalObjectItems);


        Dictionary<EFunctionObject, IDeviceObjectItem> temperatureOffsetCaseObjectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();

        // Case maps to sensor 1, Pcb to sensor 2 and Shunt to sensor 4; these pairs must match the
        // switch in GetTemperatureOffsetDeviceObjectItem.
        curObjectId = EFunctionObject.TemperatureOffsetSensor1;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        temperatureOffsetCaseObjectItems.Add(curObjectId, curObjectItem);

        _temperatureOffsetObjectItems.Add(TemperatureSensorLocation.Case, temperatureOffsetCaseObjectItems);


        Dictionary<EFunctionObject, IDeviceObjectItem> temperatureOffsetPcbObjectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();

        curObjectId = EFunctionObject.TemperatureOffsetSensor2;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        temperatureOffsetPcbObjectItems.Add(curObjectId, curObjectItem);

        _temperatureOffsetObjectItems.Add(TemperatureSensorLocation.Pcb, temperatureOffsetPcbObjectItems);


        Dictionary<EFunctionObject, IDeviceObjectItem> temperatureOffsetShuntObjectItems = new Dictionary<EFunctionObject, IDeviceObjectItem>();

        curObjectId = EFunctionObject.TemperatureOffsetSensor4;
        curObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, curObjectId);
        temperatureOffsetShuntObjectItems.Add(curObjectId, curObjectItem);

        _temperatureOffsetObjectItems.Add(TemperatureSensorLocation.Shunt, temperatureOffsetShuntObjectItems);

        // Fetched last, so any failure earlier in the block leaves this field null.
        _externalFanFrequencyObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.FanFrequencyExternalFan);
      }
      catch (ArgumentException ex)
      {
        initException = ex;
      }
      catch (ValueItemException ex)
      {
        initException = ex;
      }

      if (initException != null)
      {
        // All or nothing: on any caught failure every item is dropped, even the ones already
        // fetched.
        ResetObjectItems();
        return false;
      }

      return true;
    }

    /// <inheritdoc/>
    public override void ResetObjectItems()
    {
      _hmiTemperatureOffsetObjectItem = null;
      _actualTemperatureInputAllFansObjectItem = null;
      _externalFanFrequencyObjectItem = null;

      // Inner dictionaries are cleared before the outer one; lists already returned to a caller
      // end up empty too.
      foreach (KeyValuePair<FanMountType, Dictionary<EFunctionObject, IDeviceObjectItem>> fanObjectItemsKeyValuePair in _fanObjectItems)
      {
        fanObjectItemsKeyValuePair.Value.Clear();
      }

      _fanObjectItems.Clear();

      foreach (KeyValuePair<TemperatureSensorLocation, Dictionary<EFunctionObject, IDeviceObjectItem>> temperatureOffsetObjectItemsKeyValuePair in _temperatureOffsetObjectItems)
      {
        temperatureOffsetObjectItemsKeyValuePair.Value.Clear();
      }

      _temperatureOffsetObjectItems.Clear();
    }

    private IDeviceObjectItem GetMinimumFanSpeedDeviceObjectItem(FanMountType fanMountType)
    {
      EFunctionObject objectItem;

      switch (fanMountType)
      {
        case FanMountType.Static:
          objectItem = EFunctionObject.FanSpeedMinimumFanStatic;
          break;
        case FanMountType.Optional:
          objectItem = EFunctionObject.FanSpeedMinimumFanOptional;
          break;
        // An unknown mount type returns null, which the public methods turn into
        // ValueItemException.
        default:
          return null;
      }

      // Checks both levels so that an empty state after a reset or a failed initialization returns
      // null instead of throwing KeyNotFoundException.
      if (!_fanObjectItems.ContainsKey(fanMountType) || !_fanObjectItems[fanMountType].ContainsKey(objectItem))
      {
        return null;
      }

      return _fanObjectItems[fanMountType][objectItem];
    }

    private IDeviceObjectItem GetMaximumFanSpeedDeviceObjectItem(FanMountType fanMountType)
    {
      EFunctionObject objectItem;

      switch (fanMountType)
      {
        case FanMountType.Static:
          objectItem = EFunctionObject.FanSpeedMaximumFanStatic;
          break;
        case FanMountType.Optional:
          objectItem = EFunctionObject.FanSpeedMaximumFanOptional;
          break;
        // Unlike the other lookups, an unknown mount is not rejected here; the static object id is
        // used instead, but the key check below still returns null because only Static and
        // Optional are stored.
        default:
          objectItem = EFunctionObject.FanSpeedMaximumFanStatic;
          break;
      }

      if (!_fanObjectItems.ContainsKey(fanMountType) || !_fanObjectItems[fanMountType].ContainsKey(objectItem))
      {
        return null;
      }

      return _fanObjectItems[fanMountType][objectItem];
    }


    private IDeviceObjectItem GetMinimumFanTemperatureDeviceObjectItem(FanMountType fanMountType)
    {
      EFunctionObject objectItem;

      switch (fanMountType)
      {
        case FanMountType.Static:
          objectItem = EFunctionObject.FanTemperatureMinimumFanStatic;
          break;
        case FanMountType.Optional:
          objectItem = EFunctionObject.FanTemperatureMinimumFanOptional;
          break;
        default:
          return null;
      }

      if (!_fanObjectItems.ContainsKey(fanMountType) || !_fanObjectItems[fanMountType].ContainsKey(objectItem))
      {
        return null;
      }

      return _fanObjectItems[fanMountType][objectItem];
    }

    private IDeviceObjectItem GetMaximumFanTemperatureDeviceObjectItem(FanMountType fanMountType)
    {
      EFunctionObject objectItem;

      switch (fanMountType)
      {
        case FanMountType.Static:
          objectItem = EFunctionObject.FanTemperatureMaximumFanStatic;
          break;
        case FanMountType.Optional:
          objectItem = EFunctionObject.FanTemperatureMaximumFanOptional;
          break;
        default:
          return null;
      }

      if (!_fanObjectItems.ContainsKey(fanMountType) || !_fanObjectItems[fanMountType].ContainsKey(objectItem))
      {
        return null;
      }

      return _fanObjectItems[fanMountType][objectItem];
    }

    private IDeviceObjectItem GetFanSpeedDeviceObjectItem(FanMountType fanMountType)
    {
      EFunctionObject objectItem;

      switch (fanMountType)
      {
        case FanMountType.Static:
          objectItem = EFunctionObject.FanSpeedActualSpeedFanStatic;
          break;
        case FanMountType.Optional:
          objectItem = EFunctionObject.FanSpeedActualSpeedFanOptional;
          break;
        default:
          return null;
      }

      if (!_fanObjectItems.ContainsKey(fanMountType) || !_fanObjectItems[fanMountType].ContainsKey(objectItem))
      {
        return null;
      }

      return _fanObjectItems[fanMountType][objectItem];
    }

    /// <summary>
    /// Gets the temperature offset device object item.
    /// </summary>
    /// <param name="temperatureSensor">The temperature sensor.</param>
    /// <returns>Returns the device object item or <c>null</c>.</returns>
    public IDeviceObjectItem GetTemperatureOffsetDeviceObjectItem(TemperatureSensorLocation temperatureSensor)
    {
      EFunctionObject objectItem;

      switch (temperatureSensor)
      {
        case TemperatureSensorLocation.Case:
          objectItem = EFunctionObject.TemperatureOffsetSensor1;
          break;
        case TemperatureSensorLocation.Pcb:
          objectItem = EFunctionObject.TemperatureOffsetSensor2;
          break;
        case TemperatureSensorLocation.Shunt:
          objectItem = EFunctionObject.TemperatureOffsetSensor4;
          break;
        default:
          // Locations other than Case, Pcb and Shunt have no offset item and return null.
          return null;
      }

      // Public, so callers outside the class can get null here and must check for it themselves.
      if (!_temperatureOffsetObjectItems.ContainsKey(temperatureSensor) || !_temperatureOffsetObjectItems[temperatureSensor].ContainsKey(objectItem))
      {
        return null;
      }

      return _temperatureOffsetObjectItems[temperatureSensor][objectItem];
    }
  }
}
