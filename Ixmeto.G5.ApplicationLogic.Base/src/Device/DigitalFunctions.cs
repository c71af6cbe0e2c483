using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.DeviceControl;
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Provides access to digital functions.
    /// </summary>
    public abstract class DigitalFunctions<T> : DataExchange, IDigitalFunctions<T>
          where T : struct
    {
        #region Private Fields

        private IDeviceObjectItem? _firstFunctionObjectItem;

        private IDeviceObjectItem? _nextFunctionObjectItem;

        private IDeviceObjectItem? _functionDetailsObjectItem;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Constructor of the <see cref="DigitalFunctions{T}"/>.
        /// </summary>
        /// <param name="valueItemHelper">Helper interface for value items.</param>
        /// <param name="topConIo">Topcon5Io interface for communication.</param>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceId">The physical device Id of the device to manage.</param>
        /// <param name="boardId">The physical board Id where the device is connected to TopCon5.</param>
        protected DigitalFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId) :
            base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
        }

        /// <summary>
        /// Constructor of the <see cref="DigitalFunctions{T}"/>.
        /// </summary>
        /// <param name="valueItemHelper">Helper interface for value items.</param>
        /// <param name="topConIo">Topcon5Io interface for communication.</param>
        /// <param name="device">The G5 device to manage value items.</param>
        protected DigitalFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device) : this(valueItemHelper,
                                                                                                               topConIo,
                                                                                                               device.G5DeviceType,
                                                                                                               device.DeviceId,
                                                                                                               device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        #endregion

        #region Implementation of IDigitalFunctions<T> Interface

        /// <inheritdoc cref="IDigitalFunctions{T}.GetFunctions(byte)"/>
        public virtual IList<T> GetFunctions(byte callerId)
        {
            return GetFunctions(CancellationToken.None, callerId);
        }

        /// <inheritdoc cref="IDigitalFunctions{T}.GetFunctions(CancellationToken, byte)"/>
        public virtual IList<T> GetFunctions(CancellationToken cancellationToken, byte callerId)
        {
            var functions = new List<T>();

            var functionValue = GetFirstFunction(callerId);
            // The device hands out functions one at a time, as a cursor, through the first and
            // next objects; any negative value ends the loop, whether it is the end marker -1 or
            // an error code below -1.
            while (functionValue >= 0)
            {
                // Cancellation is checked only between reads, so the list built so far is
                // returned, not discarded.
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                // Values that are not defined in T are skipped but do not stop the walk, as in the
                // support-information walk.
                if (EnumParser.TryParseEnum<T>(functionValue, out var function))
                {
                    functions.Add(function);
                }

                functionValue = GetNextFunction(callerId);
            }

            return functions;
        }

        /// <inheritdoc cref="IDigitalFunctions{T}.GetFunctionsWithSupportInformation(byte)"/>
        public virtual IList<IDeviceItemSupportInformation<T>> GetFunctionsWithSupportInformation(byte callerId)
        {
            return GetFunctionsWithSupportInformation(CancellationToken.None, callerId);
        }

        /// <inheritdoc cref="IDigitalFunctions{T}.GetFunctionsWithSupportInformation(CancellationToken, byte)"/>
        public virtual IList<IDeviceItemSupportInformation<T>> GetFunctionsWithSupportInformation(CancellationToken cancellationToken, byte callerId)
        {
            var functionsWithSupportInformations = new List<IDeviceItemSupportInformation<T>>();
            var functionWithSupportInformation = GetFirstFunctionsWithSupportInformation(callerId);
            // This walk stops at the end marker; a value that does not parse as T is skipped, as
            // in GetFunctions.
            while (functionWithSupportInformation != null)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    break;
                }

                functionsWithSupportInformations.Add(functionWithSupportInformation);

                functionWithSupportInformation = GetNextFunctionsWithSupportInformation(callerId);
            }

            return functionsWithSupportInformations;
        }

        #endregion

        #region DataExchange Overrides

        /// <inheritdoc/>
        public abstract override bool InitObjectItems();

        /// <inheritdoc/>
        public override void ResetObjectItems()
        {
            // Nulling the items makes the cursor reads fall back to their defaults, which ends the
            // walks at once.
            _firstFunctionObjectItem = null;
            _nextFunctionObjectItem = null;
            _functionDetailsObjectItem = null;
        }

        #endregion

        /// <summary>
        /// Initializes the device object item.
        /// </summary>
        /// <returns>Returns a value indicating whether the device object item was successfully initialized.</returns>
        protected virtual bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            var dataObjectItems = DeviceObjectItemRepository.Instance;

            Exception? ex = null;
            try
            {
                // All three items must resolve; if any one fails, the others are cleared too so
                // the cursor never runs half set up.
                _firstFunctionObjectItem = dataObjectItems.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FirstFunction);
                _nextFunctionObjectItem = dataObjectItems.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.NextFunction);
                _functionDetailsObjectItem = dataObjectItems.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.FunctionDetails);
            }
            catch (ArgumentException argumentException)
            {
                ex = argumentException;
            }
            catch (ValueItemException valueItemException)
            {
                ex = valueItemException;
            }

            if (ex != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the first function.
        /// </summary>
        /// <param name="callerId">Id of the caller. This should be a unique id.</param>
        /// <returns>Returns the function value.</returns>
        protected internal virtual short GetFirstFunction(byte callerId)
        {
            // Starting at -1 means a read that leaves the value unfilled ends the enumeration
            // instead of looping on a stale value.
            var functionValue = (short)-1;
            ReadValue(_firstFunctionObjectItem, ref functionValue, callerId);

            return functionValue;
        }

        /// <summary>
        /// Gets the next supported function of a device
        /// </summary>
        /// <remarks>Call <see cref="GetFirstFunction"/> before to ensure reading the first supported function.</remarks>
        /// <returns>
        /// Returns either the function value.
        /// <para><see langword=" = -1"/> : All functions read</para>
        /// <para><see langword="&lt; -1"/> : error condition</para>
        /// </returns>
        protected internal virtual short GetNextFunction(byte callerId)
        {
            var functionValue = (short)-1;
            ReadValue(_nextFunctionObjectItem, ref functionValue, callerId);

            return functionValue;
        }

        /// <summary>
        /// Gets the details of a function
        /// </summary>
        /// <remarks>Call <see cref="GetFirstFunction"/> or <see cref="GetNextFunction"/>before to ensure reading the function details for supported function.</remarks>
        /// <returns>
        /// Returns the function details as bitmask.
        /// See <see cref="EFunctionDetails"/> for details of the bitmask.
        /// </returns>
        protected internal virtual ushort GetFunctionDetails(byte callerId)
        {
            // Starting at zero means a read that is not filled in reports the function as neither
            // readable nor writeable.
            var details = (ushort)0;
            ReadValue(_functionDetailsObjectItem, ref details, callerId);

            return details;
        }

        private IDeviceItemSupportInformation<T>? GetFirstFunctionsWithSupportInformation(byte callerId)
        {
            var functionValue = GetFirstFunction(callerId);
            while (functionValue >= 0 && !EnumParser.TryParseEnum<T>(functionValue, out _))
            {
                functionValue = GetNextFunction(callerId);
            }
            return GetDeviceSupportInformation(functionValue, callerId);
        }

        private IDeviceItemSupportInformation<T>? GetNextFunctionsWithSupportInformation(byte callerId)
        {
            var functionValue = GetNextFunction(callerId);
            while (functionValue >= 0 && !EnumParser.TryParseEnum<T>(functionValue, out _))
            {
                functionValue = GetNextFunction(callerId);
            }
            return GetDeviceSupportInformation(functionValue, callerId);
        }

        /// <summary>
        /// Details are read only after a function value parses, and they refer to the function the
        /// cursor is currently on, so this call must directly follow the first or next read and
        /// come before any further read.
        /// </summary>
        private IDeviceItemSupportInformation<T>? GetDeviceSupportInformation(short functionValue, byte callerId)
        {
            if (!EnumParser.TryParseEnum<T>(functionValue, out var function))
            {
                return null;
            }

            var details = GetFunctionDetails(callerId);

            // Each flag is tested on its own bit, so a function can be readable, writeable, both
            // or neither.
            var isReadable = (details & (ushort)EFunctionDetails.CanBeRead) != 0;

            var isWriteable = (details & (ushort)EFunctionDetails.CanBeWritten) != 0;

            return new DeviceItemSupportInformation<T>(function, isReadable, isWriteable);
        }
    }
}
