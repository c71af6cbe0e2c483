
// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    //! Interface providing functionality for monitoring changes in monitoring objects.
    public partial interface IMonitoringObjectsCommUpdateMonitoring
    {
        #region Header field monitoring

        #endregion

        #region Response field monitoring

        #endregion

        #region Data block monitoring

        #endregion
    }
}
