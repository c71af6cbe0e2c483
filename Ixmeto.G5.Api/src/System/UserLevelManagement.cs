using System;
using Ch.Ixmeto.Common.Annotations;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Common;
using Ixmeto.Common.Logging;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// Provides methods for user level management purpose.
    /// This includes access on functionality which should not be available for the normal user, due to risk to damage the DUT.
    /// </summary>
    public sealed class UserLevelManagement : ApiBase
    {
        #region Constructors

        private UserLevelManagement()
        {

        }


        /// <summary>
        /// The caller id defaults to 0 when none is given.
        /// </summary>
        internal UserLevelManagement(SystemMediator systemMediator, ILogging logger, byte callerId = 0) : base(logger)
        {
            _systemMediator = systemMediator ?? throw new ArgumentNullException(nameof(systemMediator));

            SetConnection(true, callerId);
        }

        #endregion

        #region ApiBase

        /// <summary>
        /// Holds no worker, so disconnecting only clears the flag; the mediator stays referenced.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }

        #endregion

        #region Public

        /// <summary>
        /// This method is for development purpose only. It will not be supported and may change without notification.
        /// Use this method for requesting different user levels.
        /// Depending on the requested user level, you need to provide the correct Password (see <see cref="UserLevelType"/>).
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Sets the user level to development.
        /// private void SetUserLevel()
        /// {
        ///     _userLevelManagement.SetUserLevel(UserLevel.DeveloperLevel, "Dev");
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <param name="userLevel">Requested user level</param>
        /// <param name="passWord">
        /// Needed password for requested user level.
        /// The default password in case no User Level Password Database is configured is the user level identifier.
        /// E.g user level 'PerformanceTest' uses password 'PerfTest' (ignoring cases).
        /// E.g. user level 'DeveloperLevel' uses password 'Dev' (ignoring cases).
        /// </param>
        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public void SetUserLevel(UserLevelType userLevel, [NotNull] string passWord = "")
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // The null check runs inside the try, so even a null password reaches the caller
                // wrapped by LogAndWrapException and not as a bare ArgumentNullException.
                if (passWord == null) throw new ArgumentNullException("The password is not allowed to be null.");
                // Whether the password is accepted is decided by the mediator; this class does not
                // compare it.
                _systemMediator.SetUserLevel(userLevel, passWord);
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        /// <summary>
        /// This method is for development purpose only. It will not be supported and may change without notification.
        /// Use this method for getting the actual set user level.
        /// </summary>
        /// <example>
        /// <code language="C#">
        /// <![CDATA[
        /// // Gets the actual set user level.
        /// private void GetActualUserLevel()
        /// {
        ///     var level = _userLevelManagement.GetActualUserLevel();
        /// }
        /// ]]>
        /// </code>
        /// </example>
        /// <returns>Returns the actual set user level.</returns>
        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public UserLevelType GetActualUserLevel()
        {
            ThrowExceptionIfNotInitialized();

            try
            {
                // Reads the level from the mediator on each call; nothing is stored here.
                return _systemMediator.GetUserLevelType();
            }
            catch (Exception exception)
            {
                throw LogAndWrapException(exception);
            }
        }

        #endregion

        #region Private

        private SystemMediator _systemMediator;

        #endregion
    }
}
