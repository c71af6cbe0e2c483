using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.DeviceAccess.Communication;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Provides access to the list of possible device functions
    /// </summary>
    /// <remarks>
    /// The returned IDeviceFunctions-list depends on the connected physical device type.
    /// </remarks>
    public sealed class AnalogInputFunctions : DataExchange, IAnalogInputFunctions
    {
        /// <summary>
        /// The device lists functions as a cursor: First starts it, NEXT advances it, and Detail
        /// refers to the current entry.
        /// </summary>
        private IDeviceObjectItem _firstFunctionObjectItem;
        private IDeviceObjectItem _nextFunctionObjectItem;
        private IDeviceObjectItem _functionDetailsObjectItem;


        public AnalogInputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        public AnalogInputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        /// <summary>
        /// Retrieves the list of possible device function of a physical device.
        /// </summary>
        /// <returns>Returns a List of \c AnalogInputFunction items.</returns>
        /// <remarks>
        /// The returned IDeviceFunctions-list depends on the connected physical device type.
        /// </remarks>
        public IList<AnalogInputFunction> GetFunctions(byte callerId)
        {
            return GetFunctions(CancellationToken.None, callerId);
        }

        /// <summary>
        /// Retrieves the list of possible device function of a physical device.
        /// </summary>
        /// <param name="cancellationToken">CancellationToken instance for requesting cancellation of the function</param>
        /// <returns>Returns a List of \c AnalogInputFunction items.</returns>
        /// <remarks>
        /// The returned DeviceFunction-list depends on the connected physical device type.
        /// </remarks>
        public IList<AnalogInputFunction> GetFunctions(CancellationToken cancellationToken, byte callerId)
        {
            IList<AnalogInputFunction> functionList = new List<AnalogInputFunction>();

            // A negative value marks the end of the list, since the getters return -1 when the
            // device reports end of list.
            short value = GetFirstFunction(callerId);
            while (value >= 0)
            {
                // Cancelling returns the functions collected so far, not an exception.
                if (cancellationToken.IsCancellationRequested)
                    break;

                AnalogInputFunction function;
                // Codes that do not map to AnalogInputFunction are skipped, but iteration
                // continues.
                if (EnumParser.TryParseEnum<AnalogInputFunction>(value, out function))
                {
                    functionList.Add(function);
                }

                value = GetNextFunction(callerId);
            }

            return functionList;
        }

        /// <summary>
        /// Retrieves the list of possible device function of a physical device.
        /// </summary>
        /// <returns>Returns a List of \c AnalogInputFunction items including support information.</returns>
        /// <remarks>
        /// The returned IDeviceFunctions-list depends on the connected physical device type.
        /// </remarks>
        public IList<IDeviceItemSupportInformation<AnalogInputFunction>> GetFunctionsWithSupportInformation(byte callerId)
        {
            return GetFunctionsWithSupportInformation(CancellationToken.None, callerId);
        }

        /// <summary>
        /// Retrieves the list of possible device function of a physical device.
        /// </summary>
        /// <param name="cancellationToken">CancellationToken instance for requesting cancellation of the function</param>
        /// <returns>Returns a List of \c AnalogInputFunction items including support information.</returns>
        /// <remarks>
        /// The returned DeviceFunction-list depends on the connected physical device type.
        /// </remarks>
        public IList<IDeviceItemSupportInformation<AnalogInputFunction>> GetFunctionsWithSupportInformation(CancellationToken cancellationToken, byte callerId)
        {
            IList<IDeviceItemSupportInformation<AnalogInputFunction>> functionList = new List<IDeviceItemSupportInformation<AnalogInputFunction>>();

            var info = GetFirstFunctionsWithSupportInformation(callerId);
            // Null ends the loop at the end of the list; as in GetFunctions, a code that does not
            // map is skipped.
            while (info != null)
            {
                if (cancellationToken.IsCancellationRequested)
                    break;

                functionList.Add(info);

                info = GetNextFunctionsWithSupportInformation(callerId);
            }

            return functionList;
        }

        public override bool InitObjectItems()
        {
            DeviceObjectItemRepository objectItemRepository = DeviceObjectItemRepository.Instance;
            // Functions are looked up in the DEVICE group for this device's type.
            var functionsGroup = EFunctionsGroups.DEVICE;
            Exception exception = null;

            try
            {
                _firstFunctionObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DEV_AnalogInput_Function_First);
                _nextFunctionObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DEV_AnalogInput_Function_NEXT);
                _functionDetailsObjectItem = objectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.DEV_AnalogInput_Function_Detail);
            }
            catch (ArgumentException exc)
            {
                exception = exc;
            }
            catch (ValueItemException exc)
            {
                exception = exc;
            }

            if (exception != null)
            {
                // failed to initialize objects -> reset objects
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            _firstFunctionObjectItem = null;
            _nextFunctionObjectItem = null;
            _functionDetailsObjectItem = null;
        }

        private short GetFirstFunction(byte callerId)
        {
            // -1 stays the result when the device signals end of list, which callers read as the
            // end marker.
            short value = -1;

            try
            {
                ReadValue(_firstFunctionObjectItem, ref value, callerId);
            }
            catch (ValueItemException exc) when (exc.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // no more functions
            }

            return value;
        }

        private short GetNextFunction(byte callerId)
        {
            short value = -1;

            try
            {
                ReadValue(_nextFunctionObjectItem, ref value, callerId);
            }
            catch (ValueItemException exc) when (exc.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // no more functions
            }

            return value;
        }

        private ushort GetFunctionDetails(byte callerId)
        {
            ushort value = 0;
            ReadValue(_functionDetailsObjectItem, ref value, callerId);

            return value;
        }

        private IDeviceItemSupportInformation<AnalogInputFunction> GetFirstFunctionsWithSupportInformation(byte callerId)
        {
            short function = GetFirstFunction(callerId);
            while (function >= 0 && !EnumParser.TryParseEnum<AnalogInputFunction>(function, out _))
            {
                function = GetNextFunction(callerId);
            }

            // Details must be read right after this first/next read because they refer to the
            // current cursor entry.
            return GetDeviceSupportInformation(function, callerId);
        }

        private IDeviceItemSupportInformation<AnalogInputFunction> GetNextFunctionsWithSupportInformation(byte callerId)
        {
            short function = GetNextFunction(callerId);
            while (function >= 0 && !EnumParser.TryParseEnum<AnalogInputFunction>(function, out _))
            {
                function = GetNextFunction(callerId);
            }

            return GetDeviceSupportInformation(function, callerId);
        }

        private IDeviceItemSupportInformation<AnalogInputFunction> GetDeviceSupportInformation(short functionValue, byte callerId)
        {
            AnalogInputFunction function;
            if (!EnumParser.TryParseEnum(functionValue, out function))
            {
                // end of list reached
                return null;
            }

            try
            {
                ushort functionDetails = GetFunctionDetails(callerId);
                // Bit 0 set means not supported, bit 1 set means cluster; for example 0x0003 gives
                // both flags.
                bool isNotSupported = (functionDetails & 0x0001) != 0;
                bool isCluster = (functionDetails & 0x0002) != 0;

                return new DeviceItemSupportInformation<AnalogInputFunction>(function, isNotSupported, isCluster);
            }
            catch (ValueItemException exc) when (exc.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // no more functions
            }

            // Also reached when the details read hits end of list, which ends enumeration.
            return null;
        }
    }
}
