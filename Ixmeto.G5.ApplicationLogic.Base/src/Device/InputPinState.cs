namespace Ixmeto.G5.ApplicationLogic.Base.Device
{
    using global::System;
    using Ch.Ixmeto.Common.Annotations;
    using Ixmeto.Common.DeviceControl.ValueItems;
    using Ixmeto.Common.ObjectDirectory;
    using Ixmeto.G5.DeviceControl;
    using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
    using Ixmeto.G5.DeviceControl.ValueItems;

    /// <summary>
    /// Provides global access to <see cref="IInputPinState"/> functionality.
    /// This device object can be regarded as a device object based implementation of the <see cref="IInputPinState"/>
    /// interface.
    /// </summary>
    public sealed class InputPinState : DataMonitoring, IInputPinState, IInputPinStateMonitoring
    {
        #region Members

        private IDeviceObjectItem _digitalInputsState;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InputPinState"/> class.
        /// </summary>
        /// <param name="valueItemFactory">
        /// The value item factory. Must not be null.
        /// </param>
        /// <param name="valueItemHelper">
        /// The value item helper. Must not be null.
        /// </param>
        /// <param name="topConIo">
        /// The TopCon I/O. Must not be null.
        /// </param>
        /// <param name="deviceType">
        /// The device type.
        /// </param>
        /// <param name="deviceId">
        /// The device identifier.
        /// </param>
        /// <param name="boardId">
        /// The board identifier.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="valueItemFactory"/> is null.
        /// Thrown if <paramref name="valueItemHelper"/> is null.
        /// Thrown if <paramref name="topConIo"/> is null.
        /// </exception>
        private InputPinState([NotNull] ValueItemFactoryBase valueItemFactory, [NotNull] IValueItemHelper valueItemHelper,
                              [NotNull] ITopConIo topConIo, G5DeviceType deviceType, ushort deviceId, ushort boardId)
            : base(valueItemFactory, valueItemHelper, topConIo, deviceType, deviceId, boardId)
        {
            InitObjectItems();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InputPinState"/> class.
        /// </summary>
        /// <param name="valueItemFactory">
        /// The value item factory. Must not be null.
        /// </param>
        /// <param name="valueItemHelper">
        /// The value item helper. Must not be null.
        /// </param>
        /// <param name="topConIo">
        /// The TopCon I/O. Must not be null.
        /// </param>
        /// <param name="device">
        /// The corresponding device.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if <paramref name="valueItemFactory"/> is null.
        /// Thrown if <paramref name="valueItemHelper"/> is null.
        /// Thrown if <paramref name="topConIo"/> is null.
        /// </exception>
        public InputPinState([NotNull] ValueItemFactoryBase valueItemFactory, [NotNull] IValueItemHelper valueItemHelper,
                             [NotNull] ITopConIo topConIo, [NotNull] IDevice device)
            : this(valueItemFactory, valueItemHelper, topConIo, device.G5DeviceType, device.DeviceId, device.GetControllerBoard()?.BoardId ?? TopCon5Io.LocalBoardId)
        {
        }

        #endregion

        #region Methods

        /// <inheritdoc cref="IInputPinState" />
        public DigitalInputMask GetDigitalInputPinStateMask(byte callerId)
        {
            var digitalInputsState = 0U;
            ReadValue(_digitalInputsState, ref digitalInputsState, callerId);

            if ((digitalInputsState & 0x1FFFU) != digitalInputsState)
            {
                return DigitalInputMask.None;
            }

            return (DigitalInputMask)digitalInputsState;
        }

        /// <inheritdoc cref="IInputPinStateMonitoring" />
        public ValueItem GetDigitalInputPinStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            return GetValueItem(_digitalInputsState, updateFrequency, callerId);
        }

        /// <inheritdoc />
        public override bool InitObjectItems()
        {
            var deviceObjectItemRepository = DeviceObjectItemRepository.Instance;
            var functionsGroupUserIo = EFunctionsGroups.USER_IO_EXE;

            Exception exception = null;
            try
            {
                _digitalInputsState = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroupUserIo, EFunctionObject.USERIO_DIGI_INPUT_STATE_INFO);
            }
            catch (ArgumentException e)
            {
                exception = e;
            }
            catch (ValueItemException e)
            {
                exception = e;
            }

            if (exception != null)
            {
                ResetObjectItems();
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override void ResetObjectItems()
        {
            _digitalInputsState = null;
        }

        #endregion
    }
}
