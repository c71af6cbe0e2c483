/*
 * Declares ValueItem accessors for the six settings readable through
 * IMultiUnitSystemConfigurationBase. Each accessor takes an IoItemUpdateFrequencyT and an optional
 * callerId that defaults to 0.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.Common.Utilities;

namespace Ixmeto.G5.ApplicationLogic.Base.System {
    public interface IMultiUnitSystemConfigurationQueryMonitoringBase {
        /// <summary>
        /// Unlike the other monitoring interfaces, these accessor names have no Get prefix.
        /// </summary>
        ValueItem EnableDeviceLimitationValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem NumberOfActiveDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem OperatingModeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        /// <summary>
        /// This item is named for the matrix connection type, while the plain reader is called
        /// IsMatrixMidpointConnectionEnabled.
        /// </summary>
        ValueItem MatrixConnectionTypeValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem NumberOfParallelDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
        ValueItem NumberOfSerialDevicesValueItem(IoItemUpdateFrequencyT updateFrequency, byte callerId = 0);
    }


}
