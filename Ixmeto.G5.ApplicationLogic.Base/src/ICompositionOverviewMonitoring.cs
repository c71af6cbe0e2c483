using Ixmeto.Common.DeviceControl.ValueItems;

// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    //! Interface providing functionality for monitoring changes in the composition overview.
    public partial interface ICompositionOverviewMonitoring
    {
        /// <summary>Gets the number of components.</summary>
        /// <param name="updateFrequency">The update frequency.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        ValueItem GetNumberOfComponentsValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }
}
