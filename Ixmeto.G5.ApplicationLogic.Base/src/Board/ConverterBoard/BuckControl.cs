/*
 * Controls a buck converter module by reading and writing four controller parameters held as
 * device object items. InitObjectItems(functionsGroup) first runs the base initialization, then
 * looks up the Kp, Tn, KaRef and KaMinMax items in the repository for this DeviceType and function
 * group. GetControlParameter, SetControlParameter and GetControlParameterValueItem map the
 * requested BuckControlParameter to one of those items and pass it to the base ReadValue,
 * WriteValue or GetValueItem. Initialization must succeed first; until then, and after
 * ResetObjectItems, each lookup yields null.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    /// <summary>
    /// Base control of a buck converter module.
    /// </summary>
    public abstract class BuckControl : ModuleControl, IBuckControl
    {
        /// <summary>
        /// Creates the buck control for the given board.
        /// </summary>
        /// <param name="valueItemFactory"></param>
        /// <param name="valueItemHelper"></param>
        /// <param name="topConIo"></param>
        /// <param name="board"></param>
        protected BuckControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper, ITopConIo topConIo, IBoard board) 
            : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
        }

        /// <summary>
        /// Initializes the device object items of the concrete module.
        /// </summary>
        /// <returns></returns>
        public abstract override bool InitObjectItems();

        /// <inheritdoc cref="IBuckControl.GetControlParameter(BuckControlParameter, byte)"/>
        public float GetControlParameter(BuckControlParameter parameter, byte callerId)
        {
            // An enum value outside the four known cases also yields null here, which is passed on
            // to ReadValue unchanged.
            IDeviceObjectItem doi = GetControlParameterObjectItem(parameter);
            // The result starts at 0.0f and keeps that value unless ReadValue writes into it
            // through the ref parameter.
            float buckControlParameter = 0.0f;
            ReadValue(doi, ref buckControlParameter, callerId);
            return buckControlParameter;
        }
        /// <inheritdoc cref="IBuckControl.SetControlParameter(BuckControlParameter, float, byte)"/>
        public bool SetControlParameter(BuckControlParameter parameter, float value, byte callerId)
        {
            IDeviceObjectItem doi = GetControlParameterObjectItem(parameter);
            WriteValue(doi, value, callerId);
            // True is returned on every path that gets past WriteValue; the outcome of the write
            // does not change it.
            return true;
        }

        /// <inheritdoc cref="IBuckControl.GetControlParameterValueItem(BuckControlParameter, IoItemUpdateFrequencyT, byte)"/>
        public ValueItem GetControlParameterValueItem(BuckControlParameter parameter, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            IDeviceObjectItem doi = GetControlParameterObjectItem(parameter);
            // The update frequency and caller id go straight to the base GetValueItem, so the item
            // is created there for the resolved parameter item.
            return GetValueItem(doi, updateFrequency, callerId);
        }


        /// <summary>
        /// Resets the device object items.
        /// </summary>
        public override void ResetObjectItems()
        {
            // The base items are cleared first, then the four parameter items, so later lookups
            // return null until InitObjectItems runs again.
            base.ResetObjectItems();
            _controlParameterKp = null;
            _controlParameterTn = null;
            _controlParameterKaRef = null;
            _controlParameterKaMinMax = null;
        }

        /// <inheritdoc cref="ModuleControl.InitObjectItems(EFunctionsGroups)"/>
        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // If the base items cannot be resolved, no parameter item is looked up and the fields
            // keep their previous values.
            if (!base.InitObjectItems(functionsGroup))
            {
                return false;
            }

            DeviceObjectItemRepository doir = DeviceObjectItemRepository.Instance;
            // Both catch blocks store the exception here so that they share one cleanup path
            // below.
            global::System.Exception exception = null;

            try
            {
                // The lookups run in sequence, so a throw part way through leaves the earlier
                // fields set; the reset below clears them.
                _controlParameterKp = doir.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BuckControl_Kp);
                _controlParameterTn = doir.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BuckControl_Tn);
                _controlParameterKaRef = doir.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BuckControl_KaRef);
                _controlParameterKaMinMax = doir.GetDeviceObjectItem(DeviceType, functionsGroup, EFunctionObject.BuckControl_KaMinMax);
            }

            catch (global::System.ArgumentException ex)
            {
                exception = ex;
            }

            catch (ValueItemException ex)
            {
                exception = ex;
            }

            // Because ResetObjectItems also resets the base items, a failed call never leaves some
            // items resolved and others missing.
            if (exception != null)
            {
                //Device object items reset
                ResetObjectItems();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Collect the device object items that can be affected by the SetControlParameter-Method
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private IDeviceObjectItem GetControlParameterObjectItem(BuckControlParameter parameter)
        {

            IDeviceObjectItem doi = null;
            // Each case returns the field filled by InitObjectItems; the default case leaves doi
            // null.
            switch (parameter)
            {
                case BuckControlParameter.Tn:
                    {
                        doi = _controlParameterTn;
                        break;
                    }
                case BuckControlParameter.Kp:
                    {
                        doi = _controlParameterKp;
                        break;
                    }
                case BuckControlParameter.KaRef:
                    {
                        doi = _controlParameterKaRef;
                        break;
                    }

                case BuckControlParameter.KaMinMax:
                    {
                        doi = _controlParameterKaMinMax;
                        break;
                    }
                default:
                    break;
            }


            return doi;
        }
        /// <summary>
        /// These four fields are set only by InitObjectItems and set back to null by
        /// ResetObjectItems.
        /// </summary>
        private IDeviceObjectItem _controlParameterKp;
        private IDeviceObjectItem _controlParameterTn;
        private IDeviceObjectItem _controlParameterKaRef;
        private IDeviceObjectItem _controlParameterKaMinMax;

    }


}
