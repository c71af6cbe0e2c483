/*
 * Adds buck converter test controls on top of ModuleTestControl: reading the test state, reading
 * and writing simulation values for two phases and a DC load, and monitoring value items for
 * these. The constructor calls InitObjectItems, which passes the converter test functions group to
 * the protected overload. That overload lets the base resolve its own items first and then looks
 * up four more in the same group. On a caught lookup failure, ResetObjectItems clears both the
 * base's items and these four. Phase accessors pick their item through
 * GetPhaseSimulationObjectItem.
 */
using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.Common.Utilities.Generics;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;
using Ixmeto.G5.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard
{
    public sealed class BuckTestControl : ModuleTestControl, IBuckTestControl, IBuckTestControlMonitoring
    {
        #region Member Variables

        /// <summary>
        /// Test state handle. This class only reads it, and no setter writes it.
        /// </summary>
        private IDeviceObjectItem _stateObjectItem;

        /// <summary>
        /// Phase A maps to the eConTestVoltageLN1 object, phase B to eConTestVoltageLN2, and the DC
        /// load item below to eConTestVoltageDC.
        /// </summary>
        private IDeviceObjectItem _phaseASimulationObjectItem;
        private IDeviceObjectItem _phaseBSimulationObjectItem;
        private IDeviceObjectItem _dcLoadSimulationObjectItem;

        #endregion

        #region Construction and Destruction

        public BuckTestControl(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                               ITopConIo topConIo, IBoard board)
            : base(valueItemFactory, valueItemHelper, topConIo, board)
        {
            // The result is ignored, so a failed lookup still yields an object, with its items
            // null.
            InitObjectItems();
        }

        #endregion

        #region IBuckTestControl Members

        public float GetPhaseSimulationValue(DoublePhase phase, byte callerId)
        {
            // A phase other than PhaseA or PhaseB yields a null item, which is passed to ReadValue
            // without a check.
            IDeviceObjectItem simulationObjectItem = GetPhaseSimulationObjectItem(phase);
            var simulationValue = 0.0f;
            ReadValue(simulationObjectItem, ref simulationValue, callerId);
            return simulationValue;
        }

        public bool SetPhaseSimulationValue(DoublePhase phase, float value, byte callerId)
        {
            IDeviceObjectItem simulationObjectItem = GetPhaseSimulationObjectItem(phase);
            WriteValue(simulationObjectItem, value, callerId);
            return true;
        }

        public float GetDcLoadMSimulationValue(byte callerId)
        {
            var simulationValue = 0.0f;
            ReadValue(_dcLoadSimulationObjectItem, ref simulationValue, callerId);
            return simulationValue;
        }

        public bool SetDcLoadMSimulationValue(float value, byte callerId)
        {
            WriteValue(_dcLoadSimulationObjectItem, value, callerId);
            return true;
        }

        public BuckTestState GetState(byte callerId)
        {
            ushort state = 0;
            ReadValue(_stateObjectItem, ref state, callerId);
            // The ushort state is parsed into the enum with Off passed as the default.
            return EnumParser.ParseEnum((int)state, BuckTestState.Off);
        }
        
        #endregion

        #region IBuckTestControlMonitoring Members

        public ValueItem GetPhaseSimulationValueItem(DoublePhase phase, IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            IDeviceObjectItem simulationObjectItem = GetPhaseSimulationObjectItem(phase);
            return GetValueItem(simulationObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetDcLoadMSimulationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_dcLoadSimulationObjectItem, updateFrequency, callerId);
        }

        public ValueItem GetStateValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0)
        {
            return GetValueItem(_stateObjectItem, updateFrequency, callerId);
        }

        #endregion

        public override bool InitObjectItems()
        {
            // Picks the converter test functions group, which is used for both the base lookups
            // and this class's lookups.
            return InitObjectItems(EFunctionsGroups.eFunctionsGroupConverterTest);
        }

        public override void ResetObjectItems()
        {
            // Because the base items are cleared as well, a failed buck lookup also discards the
            // module items the base had resolved.
            base.ResetObjectItems();

            _stateObjectItem = null;
            _phaseASimulationObjectItem = null;
            _phaseBSimulationObjectItem = null;
            _dcLoadSimulationObjectItem = null;
        }

        protected override bool InitObjectItems(EFunctionsGroups functionsGroup)
        {
            // On a base failure this returns before touching the four buck items, so they keep
            // whatever they held.
            if (!base.InitObjectItems(functionsGroup)) return false;

            Exception buckInitializationException = null;
            var deviceObjectItemMapping = DeviceObjectItemRepository.Instance;
            try
            {
                _stateObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTestState);
                _phaseASimulationObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTestVoltageLN1);
                _phaseBSimulationObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTestVoltageLN2);
                _dcLoadSimulationObjectItem = deviceObjectItemMapping.GetDeviceObjectItem(DeviceType, functionsGroup,
                    EFunctionObject.eConTestVoltageDC);
            }
            catch (ArgumentException ex)
            {
                buckInitializationException = ex;
            }
            catch (ValueItemException ex)
            {
                buckInitializationException = ex;
            }
            if (buckInitializationException != null)
            {
                // Calls this class's override, which resets the base items as well as the four
                // buck items.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        private IDeviceObjectItem GetPhaseSimulationObjectItem(DoublePhase phase)
        {
            IDeviceObjectItem simulationObjectItem = null;
            // Any other phase value falls through with the initial null.
            switch (phase)
            {
                case DoublePhase.PhaseA:
                    simulationObjectItem = _phaseASimulationObjectItem;
                    break;
                case DoublePhase.PhaseB:
                    simulationObjectItem = _phaseBSimulationObjectItem;
                    break;
            }
            return simulationObjectItem;
        }
    }
}
