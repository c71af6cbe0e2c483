/*
 * Returns one licensing options manager shared across the process, creating it on first request
 * from the system obtained for the TopCon I/O instance and the given application type. Every call
 * also refreshes its licensing data before returning it.
 */
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using System.Threading;

namespace Ixmeto.G5.ApplicationLogic.LicenseOptionsManager
{
	/// <summary>
	/// Topcon licensing options manager class implementation.
	/// </summary>
	public class LicensingOptionsManager : LicensingOptionsManagerBase
	{
        #region private static attributes
        /// <summary>
        /// Shared instance, created by the first GetInstance call and not reset anywhere in this
        /// class.
        /// </summary>
        private static ILicensingOptionsManager _licensingOptionsManager;
        #endregion

        #region private static locker
        /// <summary>
        /// Lock with recursion support, held around creation and refresh of the shared instance.
        /// </summary>
        private static readonly ReaderWriterLockSlim SingletonLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        #endregion

        #region public static methods

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        /// <returns>The singleton instance</returns>
        public static ILicensingOptionsManager GetInstance(ApplicationType applicationType)
        {
            using (new ReadGuard(SingletonLock))
            {
                if (_licensingOptionsManager == null)
                {
                    // The application type is used only here, so later calls passing a different
                    // type still get the instance built for the first one.
                    _licensingOptionsManager = new LicensingOptionsManager(applicationType);
                }
                try
                {
                    // The refresh runs on every call, not just the first.
                    _licensingOptionsManager?.UpdateLicensingData();

                }
				catch (Ixmeto.Common.DeviceControl.ValueItems.ValueItemException ex)
				{
					// A ValueItemException during the refresh is logged and the instance is still
					// returned. Other exception types propagate to the caller.
					Logger?.LogError(ex);
				}

				return _licensingOptionsManager;
            }
        }

        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LicensingOptionsManager" /> class.
        /// </summary>
        private LicensingOptionsManager(ApplicationType applicationType) : base(ApplicationLogic.Base.System.SystemManager.Instance.GetSystem(TopConIoManager.Instance.GetTopConIo(), applicationType))
        {
        }
        #endregion
    }
}
