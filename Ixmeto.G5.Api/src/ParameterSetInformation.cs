using System;
using Ixmeto.Common;
using Ixmeto.G5.Common;
using Ixmeto.G5.ApplicationLogic.Base.Device;

namespace Ixmeto.G5.Api
{
    /// <summary>
    /// Defines the <see cref="ParameterSetInformation" />
    /// </summary>
    public sealed class ParameterSetInformation
    {
        /// <summary>
        /// Gets the Id class of this <see cref="ParameterSetInformation" />.
        /// </summary>
        /// <value>The identifier.</value>
        public ushort Id { get; }

        /// <summary>
        /// Gets the parameter set version.
        /// </summary>
        /// <value>The parameter set version.</value>
        public Version ParameterSetVersion { get; }

        /// <summary>
        /// Gets the object directory version.
        /// </summary>
        /// <value>The object directory version.</value>
        public Version ObjectDirectoryVersion { get; }

        /// <summary>
        /// Gets the user version.
        /// </summary>
        /// <value>The user version.</value>
        public ushort UserVersion { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; }

        /// <summary>
        /// Gets the time stamp.
        /// </summary>
        /// <value>The time stamp.</value>
        public DateTime TimeStamp { get; }

        /// <summary>
        /// Gets a value indicating whether [restart required].
        /// </summary>
        /// <value><c>true</c> if [restart required]; otherwise, <c>false</c>.</value>
        public bool RestartRequired { get; }

        /// <summary>
        /// Gets the number of parameters.
        /// </summary>
        /// <value>The number of parameters.</value>
        public ushort NumberOfParameters { get; }

        /// <summary>
        /// Gets the load user level.
        /// </summary>
        /// <value>The load user level.</value>
        public UserLevelType LoadUserLevel { get; }

        /// <summary>
        /// Gets the store user level.
        /// </summary>
        /// <value>The store user level.</value>
        public UserLevelType StoreUserLevel { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterSetInformation"/> class.
        /// </summary>
        /// <param name="parameterSetInformation">The parameter set information.</param>
        /// <exception cref="ArgumentNullException"></exception>
        internal ParameterSetInformation(IParameterSetInformation parameterSetInformation)
        {
            // Null is rejected before any field is read.
            if (parameterSetInformation == null)
                throw new ArgumentNullException(nameof(parameterSetInformation));

            // Each value is copied, so this object does not follow later changes on the device.
            // The Version instances themselves are shared by reference.
            Id = parameterSetInformation.Id;
            ParameterSetVersion = parameterSetInformation.ParameterSetVersion;
            ObjectDirectoryVersion = parameterSetInformation.ObjectDirectoryVersion;
            UserVersion = parameterSetInformation.UserVersion;
            Name = parameterSetInformation.Name;
            // The raw device timestamp is converted with the same converter that Incident uses.
            TimeStamp = TimeStampConverter.ConvertToTimeStamp(parameterSetInformation.TimeStamp);
            RestartRequired = parameterSetInformation.RestartRequired;
            NumberOfParameters = parameterSetInformation.NumberOfParameters;
            // The load and store user levels are kept separately because they can differ for the
            // same parameter set.
            LoadUserLevel = parameterSetInformation.LoadUserLevel;
            StoreUserLevel = parameterSetInformation.StoreUserLevel;
        }
    }
}
