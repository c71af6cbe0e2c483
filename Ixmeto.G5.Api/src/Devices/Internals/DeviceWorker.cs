using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.Device;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using System;
using System.Collections.Generic;

namespace Ixmeto.G5.Api.Devices.Internals
{
  internal sealed class DeviceWorker
  {
    /// <summary>
    /// Gets the real time clock
    /// </summary>
    /// <returns>The actual <see cref="DateTime"/>.</returns>
    internal DateTime GetRealTimeClock()
    {
      // The ?. does not guard the call itself; with no device the outcome depends on the extension
      // called on null.
      return (Device?.RealTimeClock).GetRealTimeClock(CallerId);
    }

    /// <summary>
    /// Sets the real time clock.
    /// </summary>
    /// <returns>Returns <c>true</c> on success and otherwise <c>false</c>.</returns>
    internal bool SetRealTimeClock()
    {
      var realTimeClockModule = Device?.RealTimeClock;
      if (realTimeClockModule is not null)
      {
        // UTC is used so the stored time does not depend on the host's time zone.
        DateTime currentSystemUtcTime = DateTime.UtcNow;
        bool success = realTimeClockModule.SetRealTimeClock(currentSystemUtcTime, CallerId);
        return success;
      }

      // False, not an exception, when there is no device or no clock module.
      return false;
    }

    /// <summary>
    /// Sets the real time clock from the passed <see cref="DateTime"/> parameter.
    /// </summary>
    /// <returns>Returns <c>true</c> on success and otherwise <c>false</c>.</returns>
    internal bool SetRealTimeClock(DateTime dateTime)
    {
      var realTimeClockModule = Device?.RealTimeClock;
      // Short-circuits to false when no clock module exists.
      bool success = realTimeClockModule is not null && realTimeClockModule.SetRealTimeClock(dateTime, CallerId);
      return success;
    }

    /// <summary>
    /// method that provides the access to the incident histories of the device
    /// </summary>
    /// <returns>The incident-history interface <see cref="IDeviceIncidentHistoryLists"/></returns>
    internal IDeviceIncidentHistoryLists GetDeviceIncidentHistoryLists()
    {
      // Null when there is no device.
      return ((ICommonDevice)Device)?.IncidentHistoryLists;
    }

    /// <summary>
    /// method that provides the access to the device id
    /// </summary>
    /// <returns>The device id</returns>
    internal ushort GetDeviceId()
    {
      // Falls back to the local device id when no device is attached.
      return Device?.DeviceId ?? TargetId.LocalDeviceId;
    }

    /// <summary>
    /// Provides an interface to access the controller board of the device
    /// </summary>
    /// <returns>The interface to access the controller board of this device</returns>
    internal IControllerBoard GetIControllerBoard()
    {
      // Device is dereferenced without a null check; callers must have a device.
      return Device.GetControllerBoard();
    }

    /// <summary>
    /// Sets the Dc-Dc Modules topology.
    /// </summary>
    /// <param name="numberOfParallelModules">The number of parallel modules.</param>
    /// <param name="numberOfSerialModules">The number of serial modules.</param>
    /// <param name="enableMatrixMidpointConnection">True enabled matrix midpoint connection, otherwise false.</param>
    /// <exception cref="G5ApiException">Error by EnableMatrixMidpointConnection</exception>
    /// <exception cref="G5ApiException">Error by DisableMatrixMidpointConnection</exception>
    /// <exception cref="G5ApiException">Error by SetNumberOfParallelModules</exception>
    /// <exception cref="G5ApiException">Error by SetNumberOfSerialModules</exception>
    internal void SetDcDcModulesTopology(ushort numberOfParallelModules, ushort numberOfSerialModules,
        bool enableMatrixMidpointConnection)
    {
      // The midpoint setting is applied before the module counts, and each step throws on its
      // first failure.
      if (enableMatrixMidpointConnection)
      {
        // A failure stops the whole method, so the module counts below are not written.
        if (!Device.ConverterBoardModuleConfiguration.EnableMatrixMidpointConnection(CallerId))
        {
          throw new G5ApiException("Error by EnableMatrixMidpointConnection");
        }
      }
      else if (!Device.ConverterBoardModuleConfiguration.DisableMatrixMidpointConnection(CallerId))
      {
        throw new G5ApiException("Error by DisableMatrixMidpointConnection");
      }

      // If the serial count fails, the parallel count set here remains applied.
      if (!Device.ConverterBoardModuleConfiguration.SetNumberOfParallelModules(numberOfParallelModules, CallerId))
      {
        throw new G5ApiException("Error by SetNumberOfParallelModules");
      }

      if (!Device.ConverterBoardModuleConfiguration.SetNumberOfSerialModules(numberOfSerialModules, CallerId))
      {
        throw new G5ApiException("Error by SetNumberOfSerialModules");
      }
    }

    /// <summary>
    /// Sets the modules topology.
    /// </summary>
    /// <param name="numberOfParallelModules">The number of parallel modules.</param>
    /// <param name="numberOfSerialModules">The number of serial modules.</param>
    /// <exception cref="G5ApiException">Error by SetNumberOfParallelModules</exception>
    /// <exception cref="G5ApiException">Error by SetNumberOfSerialModules</exception>
    internal void SetDcDcModulesTopology(ushort numberOfParallelModules, ushort numberOfSerialModules)
    {
      // Same order as the overload above, without changing the midpoint setting.
      if (!Device.ConverterBoardModuleConfiguration.SetNumberOfParallelModules(numberOfParallelModules, CallerId))
      {
        throw new G5ApiException("Error by SetNumberOfParallelModules");
      }

      if (!Device.ConverterBoardModuleConfiguration.SetNumberOfSerialModules(numberOfSerialModules, CallerId))
      {
        throw new G5ApiException("Error by SetNumberOfSerialModules");
      }
    }

    /// <summary>
    /// Gets the number of available <see cref="IConverterBoard"/>.
    /// </summary>
    /// <returns>Returns the number of <see cref="IConverterBoard"/>.</returns>
    internal ushort GetNumberOfDetectedConverterBoards()
    {
      return Device.ModuleOverview.GetNumberDetectedComponents(CallerId);
    }

    /// <summary>
    /// Gets the number of parallel dc/dc modules.
    /// </summary>
    /// <param name="useQuery"><c>true</c> uses the query module output; otherwise <c>false</c>.</param>
    /// <returns>Returns number of parallel dc/dc modules.</returns>
    internal ushort GetNumberOfParallelConverterBoards(bool useQuery)
    {
      // The query source and the configuration source can give different counts.
      return useQuery
          ? Device.ConverterBoardModuleConfigurationQuery.GetNumberOfParallelModules(CallerId)
          : Device.ConverterBoardModuleConfiguration.GetNumberOfParallelModules(CallerId);
    }

    /// <summary>
    /// Gets the number of serial dc/dc modules.
    /// </summary>
    /// <param name="useQuery"><c>true</c> uses the query module output; otherwise <c>false</c>.</param>
    /// <returns>Returns number of serial dc/dc modules.</returns>
    internal ushort GetNumberOfSerialConverterBoards(bool useQuery)
    {
      return useQuery
          ? Device.ConverterBoardModuleConfigurationQuery.GetNumberOfSerialModules(CallerId)
          : Device.ConverterBoardModuleConfiguration.GetNumberOfSerialModules(CallerId);
    }

    /// <summary>
    /// Gets if the matrix midpoint connection is enabled.
    /// </summary>
    /// <param name="useQuery"><c>true</c> uses the query module output; otherwise <c>false</c>.</param>
    /// <returns>Returns <c>true</c> if the matrix midpoint connection is enabled; otherwise <c>false</c>.</returns>
    internal bool ConverterBoardsIsMatrixMidpointConnectionEnabled(bool useQuery)
    {
      return useQuery
          ? Device.ConverterBoardModuleConfigurationQuery.IsMatrixMidpointConnectionEnabled(CallerId)
          : Device.ConverterBoardModuleConfiguration.IsMatrixMidpointConnectionEnabled(CallerId);
    }

    /// <summary>
    /// Provides an interface to access the converter board of the device
    /// </summary>
    /// <returns>The interface to access the converter board of this device
    /// </returns>
    internal IList<IConverterBoard> GetIConverterBoardsList()
    {
      return Device.GetConverterBoards();
    }

    /// <summary>
    /// set the serial number
    /// </summary>
    internal bool SetSerialNumber(string serialNumber)
    {
      bool result = false;
      if (Device is not null)
      {
        // Returns false when there is no device.
        result = Device.DeviceTypePlate.SetSerialNumber(serialNumber, CallerId);
      }

      return result;
    }

    /// <summary>
    /// Gets the user defined name of the G5.
    /// </summary>
    /// <returns>The user defined name of the G5.</returns>
    internal string GetUserDefinedDeviceName()
    {
      return Device.DeviceHardwareIdentification.GetUserDefinedDeviceName(CallerId);
    }

    /// <summary>
    /// Sets the user defined device name.
    /// </summary>
    /// <param name="deviceName">Name of the device.</param>
    internal void SetUserDefinedDeviceName(string deviceName)
    {
      Device.DeviceHardwareIdentification.SetUserDefinedDeviceName(deviceName, CallerId);
    }

    internal IParameterManagement GetIParameterManagement()
    {
      return Device.ParameterManagement;
    }

    private DeviceWorker()
    { }

    internal DeviceWorker(IDevice device, byte callerId)
    {
      CallerId = callerId;
      // Stored once; the worker cannot be rebound to another device.
      Device = device;
    }

    internal IDevice Device { get; }

    private byte CallerId { get; }
  }
}
