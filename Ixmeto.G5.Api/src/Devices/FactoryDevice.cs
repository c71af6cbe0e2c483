using System;
using System.Collections.Generic;
using Ixmeto.Common.DeviceAccess.ExtendedProtocol;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.Device;
using Ixmeto.G5.Api.Boards;
using Ixmeto.G5.Api.Boards.Internals;
using Ixmeto.G5.Api.Devices.Internals;
using Ixmeto.G5.Api.Factory.System;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.DeviceControl;
using HmiConfiguration = Ixmeto.G5.Api.Factory.System.HmiConfiguration;
using ControllerBoard = Ixmeto.G5.Api.Boards.ControllerBoard;
using ConverterBoard = Ixmeto.G5.Api.Boards.ConverterBoard;

namespace Ixmeto.G5.Api.Devices
{
  /// <summary>
  /// Implements all methods that are necessary to handle a basic factory device.
  /// <para>
  /// This basically comprises an
  /// <see cref="FactoryControllerBoard"/> and one or more 
  /// <see cref="FactoryConverterBoard"/> objects.
  /// To have direct access to its boards, this class contains all
  /// these objects as well as an <see cref="IncidentHistory"/>
  /// that includes the incident histories of all boards.
  /// </para>
  /// </summary>
  public sealed class FactoryDevice : DeviceBase<FactoryControllerBoard, FactoryConverterBoard>
  {
    /// <summary>
    /// incident history of all boards
    /// </summary>
    private IncidentHistory _incidentHistory;

    /// <summary>
    /// controller board of this device
    /// </summary>
    private FactoryControllerBoard _factoryControllerBoard;

    /// <summary>
    /// list of converter boards of this device
    /// </summary>
    private List<FactoryConverterBoard> _factoryConverterBoardList;

    /// <summary>
    /// configuration of the converter board topology
    /// </summary>
    private ConverterBoardTopologyConfiguration _converterBoardTopologyConfiguration;

    /// <summary>
    /// configuration of the converter module topology
    /// </summary>
    private ConverterBoardTopology _converterBoardTopology;

    /// <summary>
    /// real time clock of the device
    /// </summary>
    private RealTimeClock _realTimeClock;

    /// <summary>
    /// parameter management of the device
    /// </summary>
    private ParameterManagement _parameterManagement;

    /// <summary>
    /// Firmware update containing all firmware files to update the device
    /// </summary>
    private DeviceFirmwareUpdate _deviceFirmwareUpdate;

    /// <summary>
    /// Given at construction and passed to every board created in Init, so each connect reuses the
    /// same instance.
    /// </summary>
    private readonly ITopConIo _topConIo;

    /// <summary>
    /// Created in Init and nulled in Release; null before the first connect and after a disconnect.
    /// </summary>
    private HmiConfiguration _hmiConfiguration;

    /// <summary>
    /// Returns the number of detected <see cref="FactoryConverterBoard"/>.
    /// <remarks>
    /// This number is later needed to read back the arrays with
    /// <see cref="OscilloscopeMeasurementValues.Values"/>
    /// returned by the oscilloscope.
    /// </remarks>
    /// </summary>
    /// <returns> <see cref="ushort"/> containing the number of detected <see
    /// cref="FactoryConverterBoard"/></returns>
    public ushort GetNumberOfDetectedConverterBoards()
    {
      // Throws if the device is not initialized instead of reaching a worker whose device may be
      // absent.
      ThrowExceptionIfNotInitialized();
      try
      {
        return Worker.GetNumberOfDetectedConverterBoards();
      }
      catch (Exception exp)
      {
        // Any failure from the worker is logged and rethrown wrapped, so callers only see the
        // wrapped exception type.
        throw LogAndWrapException(exp);
      }
    }

    /// <summary>
    /// Returns the incident history object containing entries of all boards
    /// of this device.
    /// </summary>
    /// <returns> <see cref="IncidentHistory"/> object containing entries of
    /// all boards of this device</returns>
    public IncidentHistory GetIncidentHistory()
    {
      // Unlike the other getters this throws when not initialized rather than returning null.
      ThrowExceptionIfNotInitialized();
      return _incidentHistory;
    }

    /// <summary>
    /// Returns the ParameterManagement.
    /// When the device is not initialized, in this case its not connected to any device, null is expected.
    /// </summary>
    /// <returns>ParameterManagement or NULL (in case of not yet initialized device).</returns>
    public ParameterManagement GetParameterManagement()
    {
      // Returns null instead of throwing while disconnected, because Release has nulled the field.
      if (!Initialized)
      {
        return null;
      }

      return _parameterManagement;
    }

    /// <summary>
    /// Returns the RealTimeClock.
    /// When the device is not initialized, in this case its not connected to any device, null is expected. 
    /// </summary>
    /// <returns>RealTimeClock or NULL (in case of not yet initialized device).</returns>
    public RealTimeClock GetRealTimeClock()
    {
      if (!Initialized)
      {
        return null;
      }

      return _realTimeClock;
    }

    /// <summary>
    /// Returns the ConverterBoardTopology
    /// When the device is not initialized, in this case its not connected to any device, null is expected. 
    /// </summary>
    /// <returns>ConverterBoardTopology or NULL (in case of not yet initialized device).</returns>
    public ConverterBoardTopology GetConverterBoardTopology()
    {
      if (!Initialized)
      {
        return null;
      }

      return _converterBoardTopology;
    }

    /// <summary>
    /// Returns the ConverterBoardTopologyConfiguration
    /// When the device is not initialized, in this case its not connected to any device, null is expected. 
    /// </summary>
    /// <returns>ConverterBoardTopologyConfiguration or NULL (in case of not yet initialized device).</returns>
    public ConverterBoardTopologyConfiguration GetConverterBoardTopologyConfiguration()
    {
      if (!Initialized)
      {
        return null;
      }

      return _converterBoardTopologyConfiguration;
    }

    /// <summary>
    /// The controller board of this device.
    /// </summary>
    /// <returns>
    /// The <see cref="FactoryControllerBoard"/>
    /// </returns>
    public override FactoryControllerBoard GetControllerBoard()
    {
      // No initialization check: null before Init, after Release, or when the worker reports no
      // controller board.
      return _factoryControllerBoard;
    }

    /// <summary>
    /// The converter boards of this device.
    /// </summary>
    /// <returns>
    /// <see cref="List{T}"/> of <see cref="FactoryConverterBoard"/>
    /// </returns>
    public override List<FactoryConverterBoard> GetConverterBoards()
    {
      // Empty when no converter boards were reported; null before Init and after Release.
      return _factoryConverterBoardList;
    }

    /// <summary>
    /// Set the serialnumber of this device.
    /// </summary>
    /// <returns>
    /// Is the serialnumber accepted you expect a <c>TRUE</c>
    /// </returns>
    public bool SetSerialNumber(string serialNumber)
    {
      ThrowExceptionIfNotInitialized();
      try
      {
        // False when the worker has no device; otherwise the type plate decides whether the number
        // is accepted.
        return Worker.SetSerialNumber(serialNumber);
      }
      catch (Exception exp)
      {
        throw LogAndWrapException(exp);
      }
    }

    /// <summary>
    /// Returns the DeviceFirmwareUpdate.
    /// </summary>
    /// <returns>DeviceFirmwareUpdate</returns>
    public BroadcastFirmwareUpdate GetFirmwareUpdate()
    {
      // Returned as its BroadcastFirmwareUpdate base type; null while disconnected.
      return _deviceFirmwareUpdate;
    }

    public HmiConfiguration GetHmiConfiguration()
    {
      return _hmiConfiguration;
    }

    /// <summary>
    /// Constructor that gets passed the unique name, the logger, the system and the
    /// connection driver. If the system is connected the method
    /// <see cref="DeviceBase{T1, T2}.SetConnection"/>
    /// is called.
    /// </summary>
    /// <param name="device">factory device</param>
    /// <param name="system"><see cref="ISystem"/> object</param>
    /// <param name="connectionDriver">
    /// <see cref="ConnectionDriver"/> object
    /// </param>
    internal FactoryDevice(Device device, ISystem system, ITopConIo topConIo, ConnectionDriver connectionDriver, ILicensingOptionsManager licensingOptionsManager)
        : base(system, device.Logger, connectionDriver, licensingOptionsManager)
    {
      // Checked before the base connection steps below, because Init hands this instance to every
      // board.
      _topConIo = topConIo ?? throw new ArgumentNullException(nameof(topConIo));

      // The worker must be set before SetConnection, since Init reads everything through it.
      SetWorker(device.Worker);
      // Runs Init right away if the system is already connected, so a device made while online is
      // usable at once.
      SetConnection(((ICommonSystem)System).IsConnected, CallerId);
    }

    /// <summary>
    /// Connect the device and call the methods
    /// <see cref="Init"/> or
    /// <see cref="Release"/> respectively.
    /// <remarks>
    /// This method is mainly For global functionality.
    /// </remarks>
    /// </summary>
    /// <param name="connected"><c>true</c> if connected to a device,
    /// <c>false</c> if not</param>
    /// <param name="callerId">identification of caller for debug mode</param>
    protected internal override void SetConnection(bool connected, byte callerId)
    {
      // The base state is updated first, so Init and Release run with the new connection flag
      // already set.
      base.SetConnection(connected, callerId);
      if (connected)
      {
        Init();
      }
      else
      {
        Release();
      }
    }

    /// <summary>
    /// initialize class members once after the initial connection to
    /// G5 hardware has been done
    /// </summary>
    private void Init()
    {
      // A fresh list on every connect, so histories from an earlier connection are not carried
      // over.
      IncidentHistoryList = new List<IIncidentHistory>();

      _realTimeClock = new RealTimeClock(Worker, Logger);
      _realTimeClock.SetConnection(true, CallerId);

      _converterBoardTopology = new ConverterBoardTopology(Worker, Logger);
      _converterBoardTopology.SetConnection(true, CallerId);

      _converterBoardTopologyConfiguration = new ConverterBoardTopologyConfiguration(Worker, Logger);
      _converterBoardTopologyConfiguration.SetConnection(true, CallerId);

      _parameterManagement = new ParameterManagement(Worker, Logger);
      _parameterManagement.SetConnection(true, CallerId);

      // Null when the device reports no controller board; the controller field then stays unset.
      IControllerBoard iCBoard = Worker.GetIControllerBoard();
      // only if the ControllerBoard is available
      if (iCBoard is not null)
      {
        var controllerBoard = new ControllerBoard(new BoardWorker(iCBoard, CallerId), Logger, CallerId);
        // The raw board is wrapped again in the factory type.
        _factoryControllerBoard = new FactoryControllerBoard(controllerBoard, System, _topConIo);
        _factoryControllerBoard.SetConnection(true, CallerId);
        // Added before the converter boards, so the controller history always comes first in the
        // list.
        IncidentHistoryList.Add(_factoryControllerBoard.IncidentHistory);
      }

      // Created even when no converter boards exist, so GetConverterBoards returns an empty list
      // rather than null.
      _factoryConverterBoardList = new List<FactoryConverterBoard>();
      var iConvertBoardsList = Worker.GetIConverterBoardsList();
      // only if ConverterBoard is available
      if (iConvertBoardsList is not null)
      {
        foreach (var iConvertBoard in iConvertBoardsList)
        {
          ConverterBoard converterBoard = new ConverterBoard(new BoardWorker(iConvertBoard, CallerId), Logger, CallerId);
          var factoryConverterBoard = new FactoryConverterBoard(converterBoard, System, _topConIo);
          // Each board is connected before its history is read, so the history it adds is already
          // set up.
          factoryConverterBoard.SetConnection(true, CallerId);
          //adding IncidentHistory of the initialized converter board
          IncidentHistoryList.Add(factoryConverterBoard.IncidentHistory);

          _factoryConverterBoardList.Add(factoryConverterBoard);
        }
      }

      _deviceFirmwareUpdate = new DeviceFirmwareUpdate(System, Worker.Device, Logger);
      _deviceFirmwareUpdate.SetConnection(true, CallerId);

      // Built last among the histories, after every board history has been collected into
      // IncidentHistoryList.
      _incidentHistory = new IncidentHistory(Worker.GetDeviceIncidentHistoryLists(),
                                new List<IList<IIncidentHistory>>() { IncidentHistoryList },
                                Logger);
      _incidentHistory.SetConnection(true, CallerId);

      _hmiConfiguration = new HmiConfiguration(System, Logger, CallerId);
      _hmiConfiguration.SetConnection(true, CallerId);
    }

    /// <summary>
    /// List containing the incident histories of all boards.
    /// </summary>
    internal List<IIncidentHistory> IncidentHistoryList { get; private set; }

    /// <summary>
    /// Release the device and all boards and call the methods
    /// <see cref="DeviceBase{T1, T2}.Release"/> and
    /// <see cref="ControllerBoard.Release"/> respectively.
    /// </summary>
    internal override void Release()
    {
      // The base is released first; the members below are then disconnected and nulled one by one.
      base.Release();

      //clearing IncidentHistoryList
      if (IncidentHistoryList is not null)
      {
        // Cleared before nulling, so anyone still holding the list sees it empty.
        IncidentHistoryList.Clear();
        IncidentHistoryList = null;
      }

      // Disconnected but not nulled, so GetParameterManagement relies on the Initialized check to
      // return null.
      _parameterManagement?.SetConnection(false, CallerId);

      //releasing IncidentHistory
      if (_incidentHistory is not null)
      {
        _incidentHistory.SetConnection(false, CallerId);
        _incidentHistory = null;
      }

      //releasing RealTimeClock
      if (_realTimeClock is not null)
      {
        _realTimeClock.SetConnection(false, CallerId);
        _realTimeClock = null;
      }

      //releasing ConverterBoardTopology
      if (_converterBoardTopology is not null)
      {
        _converterBoardTopology.Release();
        _converterBoardTopology = null;
      }

      //releasing FactoryControllerBoard
      if (_factoryControllerBoard is not null)
      {
        _factoryControllerBoard.Release();
        _factoryControllerBoard = null;
      }

      //releasing FactoryConverterBoards
      if (_factoryConverterBoardList is not null)
      {
        // Every board is released before the list is cleared, so none keeps its connection.
        foreach (FactoryConverterBoard fcBoard in _factoryConverterBoardList)
        {
          fcBoard.Release();
        }

        _factoryConverterBoardList.Clear();
        _factoryConverterBoardList = null;
      }

      //releasing ConverterBoardTopologyConfiguration
      if (_converterBoardTopologyConfiguration is not null)
      {
        _converterBoardTopologyConfiguration.Release();
        _converterBoardTopologyConfiguration = null;
      }

      if (_deviceFirmwareUpdate is not null)
      {
        _deviceFirmwareUpdate.SetConnection(false, CallerId);
        _deviceFirmwareUpdate = null;
      }

      if (_hmiConfiguration is not null)
      {
        _hmiConfiguration.SetConnection(false, CallerId);
        _hmiConfiguration = null;
      }
    }
  }
}
