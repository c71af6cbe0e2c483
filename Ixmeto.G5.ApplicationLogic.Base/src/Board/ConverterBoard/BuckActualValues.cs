/*
 * Monitors a converter board's phase A and B currents and its DC load voltage. The constructor
 * calls InitObjectItems, which resets state and then looks up each object item in the shared
 * repository by the board's device type and the DcActualValue group. The getters pass the stored
 * item, the requested update frequency and the caller id to the base class's GetValueItem. Only
 * the voltage lookup is inside a try block. If it throws ArgumentException or ValueItemException,
 * everything is reset and false is returned, so afterwards every current request throws
 * EAcsObjectNotExist.
 */
using System.Collections.Generic;

using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
   public sealed class BuckActualValues : DataMonitoring, IBuckActualValuesMonitoring
   {
      #region variables

      /// <summary>
      /// Null until InitObjectItems succeeds, and null again after ResetObjectItems or after a
      /// failed voltage lookup.
      /// </summary>
      private IDeviceObjectItem _dcLoadVoltageObjectItem;
      /// <summary>
      /// Created once and never replaced; InitObjectItems clears and refills it, so it must exist
      /// before InitObjectItems runs.
      /// </summary>
      private readonly Dictionary<DoublePhase, IDeviceObjectItem> _currentObjectItems;

      #endregion

      #region constructors

      /// <summary>
      /// Sets up the phase map and then resolves the object items for the device type passed to the
      /// base constructor.
      /// </summary>
      private BuckActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
         : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
      {
         _currentObjectItems = new Dictionary<DoublePhase, IDeviceObjectItem>();
         InitObjectItems();
      }

      /// <summary>
      /// Takes the device type, device id and board id from the board object.
      /// </summary>
      public BuckActualValues(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
         : this(valueItemFactory, valueItemHelper, topConIo, board.G5DeviceType, board.DeviceId, board.BoardId)
      {
      }

      #endregion


      #region IBuckActualValuesMonitoring implementation

      public ValueItem GetCurrentValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
      {
         // Only phases registered by InitObjectItems are supported; any other phase, or all phases
         // after a reset, gives EAcsObjectNotExist.
         if (!_currentObjectItems.ContainsKey(phase))
            throw new ValueItemException("ObjectItem not supported.", CommResultT.EAcsObjectNotExist);
         // A phase that is in the map but has a null item is still passed on to GetValueItem.
         return GetValueItem(_currentObjectItems[phase], updateFrequency, callerId);
      }

      public ValueItem GetDcLoadVoltageValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
      {
         // Passes the stored item as it is, which is null after a failed init or a reset.
         return GetValueItem(_dcLoadVoltageObjectItem, updateFrequency, callerId);
      }

      #endregion

      #region helpers

      /// <summary>
      /// Rebuilds both phase entries and the voltage item, returning false only when the voltage
      /// lookup fails. Exceptions from the phase lookups are not caught here and propagate to the
      /// caller.
      /// </summary>
      public override bool InitObjectItems()
      {
         var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
         const EFunctionsGroups functionsGroup = EFunctionsGroups.DcActualValue;

         // Dictionary.Add throws on a duplicate key, so clearing first is what lets this method
         // run more than once.
         ResetObjectItems();
         InitObjectItems(functionsGroup, DoublePhase.PhaseA);
         InitObjectItems(functionsGroup, DoublePhase.PhaseB);
         // The exception is only recorded and never rethrown; the caller sees only the false
         // result.
         global::System.Exception exception = null;
         try
         {
            _dcLoadVoltageObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DcDriveVoltage);
         }
         catch (global::System.ArgumentException ae)
         {
            exception = ae;
         }
         catch (ValueItemException vie)
         {
            exception = vie;
         }

         if (exception != null)
         {
            // Also drops the phase entries that were already added, so a failed init leaves no
            // partial state.
            ResetObjectItems();
            return false;
         }
         return true;
      }

      public override void ResetObjectItems()
      {
         _currentObjectItems.Clear();
         _dcLoadVoltageObjectItem = null;

      }

      /// <summary>
      /// Maps PhaseA to DeviceCurrentDouble1 and PhaseB to DeviceCurrentDouble2.
      /// </summary>
      private void InitObjectItems(EFunctionsGroups functionsGroup, DoublePhase phase)
      {
         var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
         IDeviceObjectItem deviceObjectItem = null;
         // Any other phase matches no case, so it is stored with a null item rather than rejected.
         switch (phase)
         {
            case DoublePhase.PhaseA:
               deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DeviceCurrentDouble1);
               break;
            case DoublePhase.PhaseB:
               deviceObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DeviceCurrentDouble2);
               break;
         }
         // Throws ArgumentException if the phase is already present; the public InitObjectItems
         // avoids this by resetting first.
         _currentObjectItems.Add(phase, deviceObjectItem);
         
      }

      #endregion
   }
}
