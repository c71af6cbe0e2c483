/*
 * Reads scope variable descriptions from a device that keeps a current-variable cursor. Reading
 * the go-to-first or go-to-next object moves the cursor and returns a nonzero status while a
 * variable exists, and writing the id object selects a variable directly. The field objects (id,
 * name, user level, data type, address, scale factor, unit and description) are then read for
 * whatever variable the cursor points at. For that reason, each field read must follow the
 * navigation read or id write that positions the cursor. A device answer of ETalkResultInvalidAddr
 * is treated as "not available" and gives 0, null or an empty string instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board
{
   /// <summary>
   /// All reads and writes go through the DataExchange base class, using the object items resolved
   /// for this board's device type.
   /// </summary>
   public sealed class ScopeVariables:DataExchange, IScopeVariables
   {
      #region variables

      /// <summary>
      /// These items are resolved once, in the constructor through InitObjectItems, and set to null
      /// by ResetObjectItems.
      /// </summary>
      private IDeviceObjectItem _numberOfScopeVariablesObjectItem;
      private IDeviceObjectItem _firstScopeVariableObjectItem;
      private IDeviceObjectItem _nextScopeVariableObjectItem;
      private IDeviceObjectItem _idObjectItem;
      private IDeviceObjectItem _nameObjectItem;
      private IDeviceObjectItem _userLevelObjectItem;
      private IDeviceObjectItem _dataTypeObjectItem;
      private IDeviceObjectItem _addressObjectItem;
      private IDeviceObjectItem _scaleFactorObjectItem;
      private IDeviceObjectItem _unitObjectItem;
      private IDeviceObjectItem _descriptionObjectItem;

      #endregion

      #region constructors

      /// <summary>
      /// Resolves every object item immediately, so any repository lookup exception surfaces from
      /// the constructor.
      /// </summary>
      public ScopeVariables(IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board)
         :base(valueItemHelper,topConIo,board.G5DeviceType, board.DeviceId, board.BoardId)
      {
         InitObjectItems();
      }

      #endregion

      #region IScopeVariables implementation

      /// <summary>
      /// Returns 0 when the device reports ETalkResultInvalidAddr; every other communication error
      /// propagates.
      /// </summary>
      public uint GetNumberOfScopeVariables(byte callerId)
      {
         var returnValue = 0u;
         try
         {
            ReadValue(_numberOfScopeVariablesObjectItem, ref returnValue, callerId);
         }
         catch (ValueItemException vie)
         {
            if (vie.Result != CommResultT.ETalkResultInvalidAddr)
               throw;
         }

         return returnValue;
      }

      /// <summary>
      /// Returns the variables collected so far when cancellation is requested, without throwing.
      /// The loop also ends as soon as a step yields null: a zero status, or ETalkResultInvalidAddr
      /// on navigation or on any field read.
      /// </summary>
      public IList<IScopeVariableDescription> GetScopeVariables(CancellationToken cancellationToken, byte callerId)
      {
         var returnValue = new List<IScopeVariableDescription>();
         var currentScopeVariable = GetFirstScopeVariable(callerId);
         while (currentScopeVariable != null)
         {
            // The check comes after the fetch, so a variable read after cancellation is dropped
            // rather than added.
            if (cancellationToken.IsCancellationRequested)
               break;
            returnValue.Add(currentScopeVariable);
            
            currentScopeVariable = GetNextScopeVariable(callerId);
         }

         return returnValue;
      }

      /// <summary>
      /// Selects the variable by writing its id, then reads the fields of that selection. This can
      /// return null if a field read gives ETalkResultInvalidAddr.
      /// </summary>
      public IScopeVariableDescription GetScopeVariable(uint scopeVariableId, byte callerId)
      {
         try
         {
            SetId(scopeVariableId, callerId);
         }
         catch (ValueItemException vie)
         {
            // The device answers ETalkResultInvalidData for an unknown id, and this is reported to
            // the caller as an argument range error that keeps the original exception as its inner
            // exception.
            if (vie.Result == CommResultT.ETalkResultInvalidData)
               throw new ArgumentOutOfRangeException("Invalid scope variable id.", vie);
            throw;
         }

         return GetScopeVariable(callerId);
      }

      /// <summary>
      /// Always returns true; an exception from any repository lookup propagates to the caller.
      /// </summary>
      public override bool InitObjectItems()
      {
         var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
         const EFunctionsGroups functionsGroup = EFunctionsGroups.ScopeVariables;
         _numberOfScopeVariablesObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.NumberOfScopeVariables);
         _firstScopeVariableObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.GoToFirstScopeVariable);
         _nextScopeVariableObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.GoToNextScopeVariable);
         _idObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Id);
         _nameObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Name);
         _userLevelObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.UserLevel);
         _dataTypeObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DataType);
         _addressObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Address);
         _scaleFactorObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScaleFactor);
         _unitObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.ScopeVariableUnit);
         _descriptionObjectItem = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Description);
         return true;
      }

      public override void ResetObjectItems()
      {
         _firstScopeVariableObjectItem = null;
         _nextScopeVariableObjectItem = null;
         _numberOfScopeVariablesObjectItem = null;
         _idObjectItem = null;
         _nameObjectItem = null;
         _userLevelObjectItem = null;
         _dataTypeObjectItem = null;
         _addressObjectItem = null;
         _scaleFactorObjectItem = null;
         _unitObjectItem = null;
         _descriptionObjectItem = null;
      }

      #endregion

      #region helpers

      /// <summary>
      /// The read moves the device's cursor to the first variable; a status of 0 means there are no
      /// variables.
      /// </summary>
      private IScopeVariableDescription GetFirstScopeVariable(byte callerId)
      {
         ushort deviceStatus = 0;
         try
         {
            ReadValue(_firstScopeVariableObjectItem, ref deviceStatus, callerId);
         }
         catch (ValueItemException vie)
         {
            if (vie.Result != CommResultT.ETalkResultInvalidAddr)
               throw;
         }

         // deviceStatus keeps its initial 0 when ETalkResultInvalidAddr was caught, so an
         // unsupported navigation object also yields null.
         if (deviceStatus == 0)
            return null;

         return GetScopeVariable(callerId);
      }

      /// <summary>
      /// Same as GetFirstScopeVariable but advances the cursor; 0 means the end of the list has
      /// been reached.
      /// </summary>
      private IScopeVariableDescription GetNextScopeVariable(byte callerId)
      {
         ushort deviceStatus = 0;
         try
         {
            ReadValue(_nextScopeVariableObjectItem, ref deviceStatus, callerId);
         }
         catch (ValueItemException vie)
         {
            if (vie.Result != CommResultT.ETalkResultInvalidAddr)
               throw;
         }

         if (deviceStatus == 0)
            return null;

         return GetScopeVariable(callerId);
      }

      /// <summary>
      /// Reads every field of the current variable in sequence, and ETalkResultInvalidAddr from any
      /// of them discards the whole description and returns null. Inside GetScopeVariables, that
      /// null also ends the enumeration.
      /// </summary>
      private IScopeVariableDescription GetScopeVariable(byte callerId)
      {
         try
         {
            var id = GetId(callerId);
            var name = GetName(callerId);
            var userLevel = GetUserLevel(callerId);
            var dataType = GetDataType(callerId);
            var address = GetAddress(callerId);
            var scaleFactor = GetScaleFactor(callerId);
            var unit = GetUnit(callerId);
            var description = GetDescription(callerId);

            // The constructor takes its arguments in a different order from the reads above, so
            // match them by name when editing.
            return new ScopeVariableDescription(id, name, description, unit, address, dataType, scaleFactor, userLevel);
         }
         catch (ValueItemException vie)
         {
            if (vie.Result != CommResultT.ETalkResultInvalidAddr)
               throw;
         }

         return null;
      }

      private uint GetId(byte callerId)
      {
         var id = (uint)0;
         ReadValue(_idObjectItem, ref id, callerId);
         return id;
      }

      /// <summary>
      /// This write repositions the device cursor, so it must come before the field reads in
      /// GetScopeVariable.
      /// </summary>
      private void SetId(uint id, byte callerId)
      {
         WriteValue(_idObjectItem, id, callerId);
      }

      private string GetName(byte callerId)
      {
         var name = string.Empty;
         ReadValue(_nameObjectItem, ref name, callerId);
         return name;
      }

      /// <summary>
      /// Starting at Factory keeps the fallback value when the read leaves the status unchanged.
      /// </summary>
      private UserLevelType GetUserLevel(byte callerId)
      {
         // The status starts at Factory, and the parse falls back to it for values outside
         // the enum, so unknown levels map to the most restricted known level.
         ushort deviceStatus = (int)UserLevelType.Factory;
         ReadValue(_userLevelObjectItem, ref deviceStatus, callerId);
         return EnumParser.ParseEnum<UserLevelType>(deviceStatus, UserLevelType.Factory);
      }

      private ScopeVariableDataType GetDataType(byte callerId)
      {
         ushort deviceStatus = 0;
         ReadValue(_dataTypeObjectItem, ref deviceStatus, callerId);
         // Unknown data type codes fall back to SInt8.
         return EnumParser.ParseEnum<ScopeVariableDataType>(deviceStatus, ScopeVariableDataType.SInt8);
      }

      private uint GetAddress(byte callerId)
      {
         var address = (uint)0;
         ReadValue(_addressObjectItem, ref address, callerId);
         return address;
      }

      private float GetScaleFactor(byte callerId)
      {
         var scaleFactor = (float)0.0;
         ReadValue(_scaleFactorObjectItem, ref scaleFactor, callerId);
         return scaleFactor;
      }

      private string GetUnit(byte callerId)
      {
         var unit = string.Empty;
         ReadValue(_unitObjectItem, ref unit, callerId);
         return unit;
      }

      /// <summary>
      /// Description is the only field with its own ETalkResultInvalidAddr handling, so a missing
      /// description gives an empty string instead of voiding the whole variable.
      /// </summary>
      private string GetDescription(byte callerId)
      {
         var description = string.Empty;
         try
         {
            ReadValue(_descriptionObjectItem, ref description, callerId);
         }
         catch (ValueItemException vie)
         {
            if (vie.Result != CommResultT.ETalkResultInvalidAddr)
               throw;
         }
         return description;
      }
      #endregion
   }
}
