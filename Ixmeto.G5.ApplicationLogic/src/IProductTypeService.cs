using System.Collections.Generic;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.ApplicationLogic
{
    /// <summary>
    /// Service to handle product type.
    /// </summary>
    /// <seealso cref="Ixmeto.G5.ApplicationLogic.ILogicSystem" />
    public interface IProductTypeService
    {
        /// <summary>
        /// Gets the product type from a device.
        /// </summary>
        /// <param name="device"><see cref="IDevice"/> to get the product type</param>
        /// <returns><see cref="ProductTypeInternal"/></returns>
        ProductTypeInternal GetProductTypeFromSpecificDevice(IDevice device);

        /// <summary>
        /// Check whether all devices have the same product type.
        /// </summary>
        /// <param name="devices">All devices in a system.</param>
        /// <param name="productTypeInternal">The product type from <see cref="ProductTypeInternal"/>.</param>
        /// <returns><see langword="true"/> whether all devices have the same device product type otherwise <see langword="false"/></returns>
        bool AreAllDevicesOfTheSameProductType(IList<IDevice> devices,ProductTypeInternal productTypeInternal);
    }
}
