/*
 * Serves the first, next and detail calls of DigitalFunctions for outputs through a generic-access
 * group. It switches to a DigitalOutputFunctions instance when the device reports that parameter
 * as missing. The switch is one-way: the first ValueItemException carrying
 * ETalkResultParameterNotExist from any of the three overridden calls sets a flag. After that, all
 * three calls go straight to the legacy instance for the rest of this object's life.
 */
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.ValueItems;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    /// <summary>
    /// Implements <see cref="IDigitalOutputFunctions"/>
    /// </summary>
    public sealed class DigitalRelayOutputFunctions : DigitalFunctions<DigitalOutputFunction>, IDigitalOutputFunctions
    {
        #region ctor
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="deviceType"></param>
        /// <param name="deviceId"></param>
        /// <param name="boardId"></param>
        public DigitalRelayOutputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
           // Maps the generic-access group through the base overload before the legacy instance
           // exists.
           InitObjectItems();

            // Created in the constructor with the same arguments, whether or not it is ever
            // needed.
            _legacyFunctions = new DigitalOutputFunctions(valueItemHelper, topConIo, deviceType, deviceId, boardId);
            // Starts on the generic-access path. Only a caught ETalkResultParameterNotExist sets
            // this to true, and nothing sets it back.
            _useLegacyFunctions = false;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="device"></param>
        public DigitalRelayOutputFunctions(IValueItemHelper valueItemHelper, ITopConIo topConIo, IDevice device)
            : this(valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }
        #endregion

        #region members from base class
        /// <summary>
        /// Refer to <see cref="DeviceObject.InitObjectItems"/>
        /// </summary>
        public override bool InitObjectItems() => InitObjectItems(EFunctionsGroups.DIGITAL_OUTPUT_GENERIC_ACCESS);

        /// <summary>
        /// Refer to <see cref="DigitalFunctions.GetFirstFunction"/>
        /// </summary>
        protected internal override short GetFirstFunction(byte callerId)
        {
            try
            {
                if (!_useLegacyFunctions)
                {
                    // Any other exception passes to the caller unchanged and leaves the flag
                    // false.
                    return base.GetFirstFunction(callerId);
                }
            }
            catch (ValueItemException ex) when (ex.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // The same invocation then continues to the legacy call below, so the caller gets
                // the legacy answer instead of the exception.
                _useLegacyFunctions = true;
            }

            return _legacyFunctions.GetFirstFunction(callerId);
        }

        /// <summary>
        /// Refer to <see cref="DigitalFunctions.GetNextFunction"/>
        /// </summary>
        protected internal override short GetNextFunction(byte callerId) 
        {
            try
            {
                if (!_useLegacyFunctions)
                {
                    return base.GetNextFunction(callerId);
                }
            }
            catch (ValueItemException ex) when (ex.Result == CommResultT.ETalkResultParameterNotExist)
            {
                // Setting the flag here also sends later GetFirstFunction and GetFunctionDetails
                // calls to the legacy instance.
                _useLegacyFunctions = true;
            }

            return _legacyFunctions.GetNextFunction(callerId);
        }

        /// <summary>
        /// Refer to <see cref="DigitalFunctions.GetFunctionDetails"/>
        /// </summary>
        protected internal override ushort GetFunctionDetails(byte callerId) 
        {
            try
            {
                if (!_useLegacyFunctions)
                {
                    return base.GetFunctionDetails(callerId);
                }
            }
            catch (ValueItemException ex) when (ex.Result == CommResultT.ETalkResultParameterNotExist)
            {
                _useLegacyFunctions = true;
            }

            return _legacyFunctions.GetFunctionDetails(callerId);
        }
        #endregion
        #region private members
        private readonly DigitalOutputFunctions _legacyFunctions;
        private bool _useLegacyFunctions;
        #endregion
    }
}
