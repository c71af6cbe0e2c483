/*
 * Extends ModuleControl with the three PFC controller items Kp, Tn and slope maximum, all looked
 * up in the PfcControl function group. The constructor runs InitObjectItems, which first lets the
 * base class set up its own items and then fills the three fields. If a lookup fails, the whole
 * object, base items included, is reset and false is returned. The read, write and value-item
 * methods route a ControllerParameter through GetControlParameterObjectItem, which maps only Kp
 * and Tn to a field.
 */
using System;
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Reads and writes the PFC controller's Kp and Tn parameters and its slope maximum, and hands
    /// out value items for them. The items come from the PfcControl function group.
    /// </summary>
    public sealed class PfcControl : ModuleControl, IPfcControl
    {
        #region private data

        /// <summary>
        /// All three fields stay null if the base init or any lookup fails, and return to null on
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _controlParameterKp;
        private IDeviceObjectItem _controlParameterTn;
        private IDeviceObjectItem _controlSlopeMaximum;
        #endregion private data

        #region constructor / destructor

        public PfcControl(
            Ixmeto.G5.DeviceControl.ValueItems.ValueItemFactoryBase valueItemFactory,
            Ixmeto.G5.DeviceControl.ValueItems.IValueItemHelper valueItemHelper,
            G5.DeviceControl.ITopConIo topConIo,
            IBoard board
            )
            : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            // The bool result is discarded, so the object is built even if the lookups failed and
            // the fields are null.
            InitObjectItems();
        }
        #endregion constructor / destructor

        #region public methods

        #region control parameter set

        /// <summary>
        /// The value starts at 0 and is passed by reference to ReadValue, so the result is whatever
        /// ReadValue leaves in it. A parameter other than Kp or Tn passes a null object item.
        /// </summary>
        public Single GetControlParameter(ControllerParameter parameter, Byte callerId)
        {
            IDeviceObjectItem objectItem = GetControlParameterObjectItem(parameter);
            Single value = 0;
            ReadValue(objectItem, ref value, callerId);
            return value;
        }

        public Boolean SetControlParameter(ControllerParameter parameter, Single value, Byte callerId)
        {
            IDeviceObjectItem objectItem = GetControlParameterObjectItem(parameter);
            WriteValue(objectItem, value, callerId);
            // Always returns true; the result does not reflect the outcome of WriteValue.
            return true;
        }

        public Single GetControlSlopeMaximum(Byte callerId)
        {
            Single value = 0;

            this.ReadValue(_controlSlopeMaximum, ref value, callerId);

            return value;
        }

        public Boolean SetControlSlopeMaximum(Single value, Byte callerId)
        {
            this.WriteValue(_controlSlopeMaximum, value, callerId);

            return true;
        }

        #endregion control parameter set

        #region value items

        #region control parameter set

        public ValueItem GetControlParameterValueItem(ControllerParameter parameter, IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            IDeviceObjectItem objectItem = GetControlParameterObjectItem(parameter);
            return GetValueItem(objectItem, updateFrequency, callerId);
        }

        public ValueItem GetControlSlopeMaximumValueItem(IoItemUpdateFrequencyT updateFrequency, Byte callerId)
        {
            return GetValueItem(_controlSlopeMaximum, updateFrequency, callerId);
        }

        #endregion control parameter set

        #endregion value items

        #endregion public methods

        #region base class implementation
        public override Boolean InitObjectItems()
        {
            return InitObjectItems(EFunctionsGroups.PfcControl);
        }

        public override void ResetObjectItems()
        {
            // The base items are reset first, then the three PFC fields.
            base.ResetObjectItems();

            _controlParameterKp = null;
            _controlParameterTn = null;
            _controlSlopeMaximum = null;
        }

        protected override Boolean InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // When the base init fails, this method returns before the three lookups and leaves
            // the fields as they were.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            DeviceObjectItemRepository deviceObjectItemRepository = DeviceObjectItemRepository.Instance;

            Exception exception = null;
            try
            {
                _controlParameterKp = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Kp);
                _controlParameterTn = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.Tn);
                _controlSlopeMaximum = deviceObjectItemRepository.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.SlopeMax);
            }
            catch (ArgumentException ae)
            {
                exception = ae;
            }
            catch (ValueItemException ve)
            {
                exception = ve;
            }

            if (exception != null)
            {
                // This calls the override, so it clears the base class items as well as the three
                // fields, even though only the lookups here failed.
                ResetObjectItems();
                return false;
            }
            return true;
        }

        #endregion base class implementation

        #region private methods
        /// <summary>
        /// Only Kp and Tn map to a field. DamFrq, ImagFreq, Ki, RealFreq and any other value return
        /// null, and the callers pass that null on unchecked.
        /// </summary>
        private IDeviceObjectItem GetControlParameterObjectItem(ControllerParameter parameter)
        {
            IDeviceObjectItem objectItem = null;

            switch (parameter)
            {
                case ControllerParameter.DamFrq:
                    break;
                case ControllerParameter.ImagFreq:
                    break;
                case ControllerParameter.Ki:
                    break;
                case ControllerParameter.Kp:
                    objectItem = _controlParameterKp;
                    break;
                case ControllerParameter.RealFreq:
                    break;
                case ControllerParameter.Tn:
                    objectItem = _controlParameterTn;
                    break;
                default:
                    break;
            }

            return objectItem;
        }
        #endregion private methods
    }
}
