/*
 * Builds a display name for a device from its product type and its device type. The product type
 * picks a suffix, but only a controller uses it, prefixed with the short control name. IO and
 * converter devices get the Unknown text, and so does a null device. Any product type or device
 * type not handled raises NotImplementedException.
 */
using System;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <inheritdoc cref="IDeviceTypeService"/>
    public class DeviceTypeService : IDeviceTypeService
    {
        #region Construction/Destruction

        private IProductTypeService ProductTypeService { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTypeService" />.
        /// </summary>
        /// <param name="productTypeService">The product type service.</param>
        public DeviceTypeService(IProductTypeService productTypeService)
        {
            this.ProductTypeService = productTypeService ?? throw new ArgumentNullException(nameof(productTypeService));
        }
        #endregion

        #region Public IDeviceTypeService Members

        /// <inheritdoc/>
        public string GetDeviceTypeFromSpecificDevice(IDevice device)
        {
            if ( device == null )
            {
                return StringResources.Unknown;
            }

            string deviceNameExtension;

            // The product type is resolved before the device type is checked, so an IO or
            // converter device with an unhandled product type still throws.
            switch (ProductTypeService.GetProductTypeFromSpecificDevice(device))
            {
                case ProductTypeInternal.Industrial:
                    // Industrial is joined with a dot and Performance with a space, giving for
                    // instance the short control name followed by ".IND".
                    deviceNameExtension = $".{ProductType.IND.ToString()}";
                    break;
                case ProductTypeInternal.Performance:
                    // Example: a Performance controller yields G5ControlShort followed by "
                    // Performance", the enum member name.
                    deviceNameExtension = $" {ProductType.Performance.ToString()}";
                    break;
                default:
                    throw new NotImplementedException();
            }

            switch (device.G5DeviceType)
            {
                case G5DeviceType.Controller:
                    deviceNameExtension = $"{StringResources.G5ControlShort}{deviceNameExtension}";
                    break;
                case G5DeviceType.IO:
                case G5DeviceType.Converter:
                    // The suffix computed above is discarded for these device types.
                    deviceNameExtension = StringResources.Unknown;
                    break;
                default:
                    throw new NotImplementedException();
            }

            return deviceNameExtension;
        }
        #endregion
    }
}
