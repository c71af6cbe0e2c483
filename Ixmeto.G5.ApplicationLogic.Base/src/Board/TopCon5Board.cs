/*
 * Abstract base for G5 boards. It holds the shared IO object, the value item helper and factory,
 * and the board's identity, and it builds the incident history lists and operating time objects
 * for every board. Derived classes supply the scope, flash, firmware, incident history and crash
 * recorder objects, plus the board name and serial number. Setting G5DeviceType also recomputes
 * CommonDeviceType, so the two always agree.
 */
using System;

using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.Board;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.G5.ApplicationLogic.Base.Monitoring;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
   public abstract class TopCon5Board: NotifyPropertyChangedBase, IBoard, ICommonBoard
   {
      #region instances
      /// <summary>
      /// Each instance gets the assembly-wide logger from the application logic logging singleton.
      /// </summary>
      protected readonly ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;
      #endregion

      #region variables

      protected readonly ITopConIo TopConIo;
      protected readonly IValueItemHelper ValueItemHelper;
      protected readonly ValueItemFactoryBase ValueItemFactory;
      private G5DeviceType _g5DeviceType;
      #endregion

      public event BoardChangedDelegate OnBoardChanged;
      public abstract IScopeInformation ScopeInformation { get; }
      public abstract IScopeCommands ScopeCommands { get; }
      public abstract IScopeGeneralSettings ScopeGeneralSettings { get; }
      public abstract IScopeTriggerSettings ScopeTriggerSettings { get; }
      public abstract IScopeChannelSettings ScopeChannelSettings { get; }
      public abstract IScopeInformationMonitoring ScopeInformationMonitoring { get; }
      public abstract IScopeCommandsMonitoring ScopeCommandsMonitoring { get; }
      public abstract IScopeGeneralSettingsMonitoring ScopeGeneralSettingsMonitoring { get; }
      public abstract IScopeTriggerSettingsMonitoring ScopeTriggerSettingsMonitoring { get; }
      public abstract IScopeChannelSettingsMonitoring ScopeChannelSettingsMonitoring { get; }
      public abstract ITopCon5FlashAccess FlashAccess { get;}
      public abstract IFirmwareVersions FirmwareVersions { get; }
      public abstract IIncidentHistory IncidentHistory { get; }
      public abstract ICrashRecorder CrashRecorder { get; }
      public abstract ICrashRecordEventLists CrashRecordEventLists { get; }
      public abstract string GetBoardName();
      public abstract string GetSerialNumber();

      #region constructor

      /// <summary>
      /// Throws ArgumentNullException for a null helper or factory; topConIo is stored as given.
      /// </summary>
      public TopCon5Board(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, 
                          G5DeviceType deviceType, ushort deviceId, ushort boardId)
      {

         TopConIo = topConIo;
         ValueItemHelper = valueItemHelper ?? throw new ArgumentNullException(nameof(valueItemHelper));
         ValueItemFactory = valueItemFactory ?? throw new ArgumentNullException(nameof(valueItemFactory));

         // Fixed here; derived classes cannot change it, because the property has no setter.
         Role = Role.ControlBoard;
         // Goes through the property setter so that CommonDeviceType is derived at the same time.
         G5DeviceType = deviceType;
         DeviceId = deviceId;
         BoardId = boardId;
         // Identity is assigned before this point, so objects created with this can already read
         // the board, device and type values.
         IncidentHistoryLists = new BoardIncidentHistoryLists(this);

         // Reuses the same operating time object for both views; the as cast yields null if that
         // object does not implement the monitoring interface.
         OperatingTime = new OperatingTime(ValueItemFactory, ValueItemHelper, topConIo, this);
         OperatingTimeMonitoring = OperatingTime as IOperatingTimeMonitoring;
      }
      #endregion
      #region IBoard
      public ushort BoardId { get; }
      public ushort DeviceId { get; }
      public Role  Role { get; }
      public G5DeviceType G5DeviceType
      {
         get => _g5DeviceType;
         // Only code in this assembly can change the device type afterwards, and each change
         // updates CommonDeviceType.
         internal set
         {
            _g5DeviceType = value;
            CommonDeviceType = G5DeviceTypeToCommonDeviceTypeConverter.Convert(_g5DeviceType);
         }
      }

      public CommonDeviceType CommonDeviceType { get; private set; }

      public IIncidentHistoryLists IncidentHistoryLists { get; }

      public IOperatingTime OperatingTime { get; }
      public IOperatingTimeMonitoring OperatingTimeMonitoring { get; }

      #endregion

      /// <summary>
      /// A single static lock object shared by all board instances of every derived type.
      /// </summary>
      protected static readonly object BoardLock = new();

   }
}
