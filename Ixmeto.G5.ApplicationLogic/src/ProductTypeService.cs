using System;
using System.Collections.Generic;
using System.Linq;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.Common.DeviceControl.ValueItems;
namespace Ixmeto.G5.ApplicationLogic
{
    public class ProductTypeService : IProductTypeService
    {
        private ILicensingOptionsManager LicensingOptionsManager { get; }

        public ProductTypeService(ILicensingOptionsManager licensingOptionsManager)
        {
			LicensingOptionsManager = licensingOptionsManager ?? throw new ArgumentNullException(nameof(licensingOptionsManager));
		}

		/// <summary>
		/// Only a TopCon5System device can be Performance, and only with a valid base
		/// license; a null device, any other type or missing license data all yield Industrial.
		/// </summary>
		public ProductTypeInternal GetProductTypeFromSpecificDevice(IDevice device)
		{
			var productTypeInternal = ProductTypeInternal.Industrial;

			if (device?.G5DeviceType == G5DeviceType.TopCon5System)
			{
				try
				{
					var licenseData = LicensingOptionsManager.GetLicenseDataFromSpecificDevice(device, LicenseOption.BaseLicense, 0);
					productTypeInternal = licenseData.IsLicenseValid
						? ProductTypeInternal.Performance
						: ProductTypeInternal.Industrial;
				}
				catch (ValueItemException)
				{
					// License data of system not available (for example when device/device face plate is publisher, or when L2/L3 converter module of time of first connection at system level)
					productTypeInternal =  ProductTypeInternal.Industrial;
				}
			}

			return productTypeInternal;
		}

		public bool AreAllDevicesOfTheSameProductType(IList<IDevice> devices, ProductTypeInternal productTypeInternal)
		{
			// An empty or null list returns false rather than the vacuous true that All would
			// give.
			if (devices == null || devices.Count == 0)
			{
				return false;
			}

			return devices.All((device) => GetProductTypeFromSpecificDevice(device) == productTypeInternal);
		}
    }
}
