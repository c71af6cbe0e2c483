#region usings

using Ixmeto.Common.DeviceControl.ValueItems.Helper;

#endregion

namespace Ixmeto.Common.DeviceControl.ValueItems.RealValues
{
    /// <summary>
    ///     Class to update value items from io-modules that will be updated automatically if required.
    /// </summary>
    public class RealValueItemUpdater : RealValueItemUpdaterBase
    {
        #region construction

        /// <summary>
        ///     Initializes a new instance of the <see cref="RealValueItemUpdater" /> class.
        /// </summary>
        private RealValueItemUpdater()
        {
            // Created only through Instance, so the helper always refers to this single updater
            // once it is first accessed.
            ValueUpdaterHelper.RealValueItemUpdater = this;
        }

        /// <summary>
        ///     Gets the instance.
        /// </summary>
        /// <value>
        ///     The instance.
        /// </value>
        public static RealValueItemUpdater Instance
        {
            get { return SingletonCreator.Inst; }
        }


        /// <summary>
        /// The nested static class delays creating the instance until Instance is first read; the
        /// empty static constructor keeps that initialization lazy.
        /// </summary>
        private static class SingletonCreator
        {
            static SingletonCreator()
            {
            }
            internal static readonly RealValueItemUpdater Inst = new RealValueItemUpdater();
        }

        #endregion
    }
}
