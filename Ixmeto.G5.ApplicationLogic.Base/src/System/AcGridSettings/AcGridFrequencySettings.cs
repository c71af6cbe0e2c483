/******************************************************************************
   File        : AcGridFrequencySettings.cs
   Summary     : Application Base Logic for AC grid Frequency settings.
 ******************************************************************************/

using System;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.ObjectDirectory;
using Ixmeto.G5.DeviceControl.ValueItems;

using ITopConIo = Ixmeto.G5.DeviceControl.ITopConIo;
using Ixmeto.G5.DeviceControl.DeviceObjectItemMapping;

namespace Ixmeto.G5.ApplicationLogic.Base.System.AcGridSettings
{
    /// <summary>
    /// Adds four frequency limit items on top of the shared AC grid settings base: minimum and
    /// maximum frequency, each with a delay. All of them are bound from the AcGridFrequencySettings
    /// function group.
    /// </summary>
    public sealed class AcGridFrequencySettings : AcGridSettings<AcGridFrequencyStandard>, IAcGridFrequencySettings, IAcGridSettings<AcGridFrequencyStandard>, IAcGridSettingsMonitoring
    {
        #region Class variables

        // Device object items
        private IDeviceObjectItem _minimumOperatingFrequencyObjectItem;
        /// <summary>
        /// These stay null until InitObjectItems succeeds and are nulled again by ResetObjectItems;
        /// every getter and setter passes them straight to ReadValue or WriteValue.
        /// </summary>
        private IDeviceObjectItem _minimumOperatingDelayObjectItem;
        private IDeviceObjectItem _maximumOperatingFrequencyObjectItem;
        private IDeviceObjectItem _maximumOperatingDelayObjectItem;

        #endregion Class variables

        #region Constructor/Destructor

        public AcGridFrequencySettings(ValueItemFactoryBase valueItemFactory, IValueItemHelper valueItemHelper,
                                       ITopConIo topConIo, ISystem system)
                                       : base(valueItemFactory, valueItemHelper, topConIo, system)
        {
            // Binds the items at construction; the result is not checked, so after a failed lookup
            // the four fields remain null.
            InitObjectItems();
        }
        
        #endregion Constructor/Destructor

        #region Methods

        public float GetMinimumOperatingValue(byte callerId)
        {
            // Starts from the item's default value, converted to float, so if ReadValue leaves the
            // ref argument untouched the caller gets that default rather than zero.
            float value = Convert.ToSingle(_minimumOperatingFrequencyObjectItem.DefaultValue);
            ReadValue(_minimumOperatingFrequencyObjectItem, ref value, callerId);
            return value;
        }

        public void SetMinimumOperatingValue(float frequency, byte callerId)
        {
            // The value is passed through as given; no comparison with the maximum limit is made
            // here.
            WriteValue(_minimumOperatingFrequencyObjectItem, frequency, callerId);
        }

        public float GetMinimumOperatingDelay(byte callerId)
        {
            // Same default-first pattern as the frequency getter, applied to the minimum delay
            // item.
            float value = Convert.ToSingle(_minimumOperatingDelayObjectItem.DefaultValue);
            ReadValue(_minimumOperatingDelayObjectItem, ref value, callerId);
            return value;
        }

        public void SetMinimumOperatingDelay(float delay, byte callerId)
        {
            WriteValue(_minimumOperatingDelayObjectItem, delay, callerId);
        }
        
        public float GetMaximumOperatingValue(byte callerId)
        {
            // Default-first read, as for the minimum frequency, but on the maximum frequency item.
            float value = Convert.ToSingle(_maximumOperatingFrequencyObjectItem.DefaultValue);
            ReadValue(_maximumOperatingFrequencyObjectItem, ref value, callerId);
            return value;
        }

        public void SetMaximumOperatingValue(float frequency, byte callerId)
        {
            WriteValue(_maximumOperatingFrequencyObjectItem, frequency, callerId);
        }

        public float GetMaximumOperatingDelay(byte callerId)
        {
            // Default-first read on the maximum delay item.
            float value = Convert.ToSingle(_maximumOperatingDelayObjectItem.DefaultValue);
            ReadValue(_maximumOperatingDelayObjectItem, ref value, callerId);
            return value;
        }

        public void SetMaximumOperatingDelay(float delay, byte callerId)
        {
            WriteValue(_maximumOperatingDelayObjectItem, delay, callerId);
        }

        public override bool InitObjectItems()
        {
            // One shared repository instance supplies the items for every function group and
            // device type.
            DeviceObjectItemRepository repository = DeviceObjectItemRepository.Instance;

            EFunctionsGroups functionGroup = EFunctionsGroups.AcGridFrequencySettings;
            // The base overload binds its own items for this group first; if that fails, the
            // method returns before touching the four frequency fields.
            if (InitObjectItems(functionGroup) == false)
            {
                return false;
            }

            // Only ValueItemException is caught below; any other exception from the repository
            // propagates out, including out of the constructor.
            Exception exception = null;
            try
            {
                // Each item is looked up by device type, function group and object id. If a later
                // lookup throws, earlier fields in this block are already set, which is why the
                // failure path resets everything.
                _minimumOperatingFrequencyObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.FreqMinValue);
                _minimumOperatingDelayObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.FreqMinDelTime);
                _maximumOperatingFrequencyObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.FreqMaxValue);
                _maximumOperatingDelayObjectItem = repository.GetDeviceObjectItem(DeviceType, functionGroup, EFunctionObject.FreqMaxDelTime);
            }
            catch (ValueItemException ex)
            {
                exception = ex;
            }

            if (exception != null)
            {
                // Clears the base items and all four fields so no partly bound set survives a
                // failed lookup.
                ResetObjectItems();
                return false;
            }

            return true;
        }

        public override void ResetObjectItems()
        {
            // The base reset runs first, then the frequency fields; InitObjectItems relies on this
            // to undo both levels on failure.
            base.ResetObjectItems();

            _minimumOperatingFrequencyObjectItem = null;
            _minimumOperatingDelayObjectItem = null;
            _maximumOperatingFrequencyObjectItem = null;
            _maximumOperatingDelayObjectItem = null;
        }
        #endregion Methods

        #region  Conversion methods

        /// <summary>
        /// The new modifier hides an inherited member of the same name; the method delegates to the
        /// generic ConvertToAcGridStandard with the frequency standard as type argument.
        /// </summary>
        public static new AcGridFrequencyStandard ConvertToAcGridFrequencyStandard(ushort value)
        {
            return ConvertToAcGridStandard<AcGridFrequencyStandard>(value);
        }

        #endregion  Conversion methods
    }
}
