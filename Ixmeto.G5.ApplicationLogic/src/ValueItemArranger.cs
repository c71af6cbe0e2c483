using System;
using Ixmeto.Common.DeviceControl.ValueItems;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Gets value items from their providers (the Get…ValueItem methods of the monitoring interfaces) and reports
    /// whether the device could hand them out.
    /// </summary>
    public static class ValueItemArranger
    {
        /// <summary>
        /// A provider of one value item, e.g. <c>IStateMonitoring.GetStateValueItem</c>.
        /// </summary>
        public delegate ValueItem ValueItemProviderDelegate(IoItemUpdateFrequencyT updateFrequency, byte callerId);

        /// <summary>
        /// Asks the provider for its item. Success is false, with the reason, when the provider gives no item or
        /// the device refuses it.
        /// </summary>
        public static ValueItemArrangerResult GetItem(ValueItemProviderDelegate provider, IoItemUpdateFrequencyT updateFrequency, byte callerId)
        {
            if (provider == null)
            {
                throw new ArgumentNullException(nameof(provider));
            }

            try
            {
                var valueItem = provider(updateFrequency, callerId);
                return valueItem == null
                    ? new ValueItemArrangerResult(null, false, $"{provider.Method.Name} provided no value item.")
                    : new ValueItemArrangerResult(valueItem, true, string.Empty);
            }
            catch (ValueItemException e)
            {
                return new ValueItemArrangerResult(null, false, e.Message);
            }
        }

        /// <summary>
        /// Gets the 16-bit item of the provider and hands it to <paramref name="initializer"/> (e.g. to add a
        /// subscriber). Null when the provider gives no 16-bit item.
        /// </summary>
        public static ValueItem16Bit GetValueItem(ValueItemProviderDelegate provider, IoItemUpdateFrequencyT updateFrequency, Action<ValueItem> initializer)
        {
            var result = GetItem(provider, updateFrequency, 0);
            var valueItem = result.Success ? result.ValueItem as ValueItem16Bit : null;
            if (valueItem != null)
            {
                initializer?.Invoke(valueItem);
            }
            return valueItem;
        }
    }
}
