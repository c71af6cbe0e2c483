/*
 * Lists, loads, stores and auto-loads parameter sets on the connected device. SetConnection
 * fetches the connected device from the system, takes its parameter set directory and management
 * objects, and creates a fresh communication manager. Listing queries go to the directory, while
 * loading and the active and auto-load ids go to management. Auto-load changes and storing go to
 * the communication manager, which receives the device explicitly. One cancellation token source,
 * created in the constructor, supplies the token for every directory listing.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.ParameterSet.ParameterSetManager;

#endregion Usings

namespace Ixmeto.G5.Api.System.Internals.ParameterSet
{
    internal sealed class ParameterSetWorker : ApiBase
    {
        /// <summary>
        /// Created once per worker and kept across SetConnection calls. Its token is the one every
        /// GetParameterSets call receives.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly ISystem _system;

        private IParameterSetManagement ParameterSetManagement { get; set; }
        private IParameterSetDirectory ParameterSetDirectory { get; set; }
        private IParameterSetCommunicationManager ParameterSetCommunicationManager { get; set; }
        private IDevice ConnectedDevice { get; set; }

        // ReSharper disable once UnusedMember.Local
        private ParameterSetWorker()
        {
        }

        internal ParameterSetWorker(
            ISystem system,
            ILogging logger,
            // ReSharper disable once SuggestBaseTypeForParameter
            byte callerId)
            : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));
            _cancellationTokenSource = new CancellationTokenSource();

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            // The device must be read first because the directory and management objects come from
            // it. A null device makes the following lines throw NullReferenceException.
            ConnectedDevice = _system.GetConnectedDevice();
            // A new communication manager replaces the previous one on every SetConnection call.
            ParameterSetCommunicationManager = new ParameterSetCommunicationManager();
            ParameterSetDirectory = ConnectedDevice.ParameterSetDirectory;
            ParameterSetManagement = ConnectedDevice.ParameterSetManagement;
        }

        // ReSharper disable once UnusedParameter.Global
        public ushort GetNumberOfParameterSets(byte callerId)
        {
            // Convert.ToUInt16 receives the int? as a boxed object. A null directory gives a null
            // count, which converts to 0, and a count above 65535 throws OverflowException. For
            // example, a directory with 3 sets returns 3.
            return Convert.ToUInt16(ParameterSetDirectory?.GetParameterSets(_cancellationTokenSource.Token, callerId).Count);
        }

        // ReSharper disable once UnusedParameter.Global
        public IList<IParameterSetInformation> GetParameterSetInformationList(byte callerId)
        {
            // Returns null, not an empty list, when the directory is missing.
            return ParameterSetDirectory?.GetParameterSets(_cancellationTokenSource.Token, callerId);
        }

        // ReSharper disable once UnusedParameter.Global
        public IParameterSetInformation GetParameterSetInformation(ushort setId, byte callerId)
        {
            return ParameterSetDirectory?.GetParameterSet(setId, callerId);
        }

        // ReSharper disable once UnusedParameter.Global
        public ushort GetLoadedParameterSetId(byte callerId)
        {
            // The management and communication manager calls below rely on SetConnection having
            // assigned their objects, and a null reference there throws.
            return ParameterSetManagement.GetActiveSetId(callerId);
        }

        // ReSharper disable once UnusedParameter.Global
        public ushort GetAutoLoadParameterSetId(byte callerId)
        {
            return ParameterSetManagement.GetAutoLoadSetId(callerId);
        }

        // ReSharper disable once UnusedParameter.Global
        public bool EnableAutoLoad(ushort setId, byte callerId)
        {
            return ParameterSetCommunicationManager.EnableAutoLoad(ConnectedDevice, setId, callerId);
        }

        public bool DisableAutoLoad()
        {
            return ParameterSetCommunicationManager.DisableAutoLoad(ConnectedDevice, 0);
        }

        // ReSharper disable once UnusedParameter.Global
        public bool LoadParameterSet(ushort setId, byte callerId)
        {
            return ParameterSetManagement.LoadParameterSet(setId, callerId);
        }

        public bool StoreParameterSet(ushort setId, byte callerId)
        {
            // Only ParameterSetException is caught. LogAndWrapException turns it into the
            // exception that is thrown, and any other exception passes through unchanged.
            try
            {
                return ParameterSetCommunicationManager.StoreParameterSet(ConnectedDevice, setId, 0);
            }
            catch (ParameterSetException exception)
            {
                throw LogAndWrapException(exception);
            }
        }
    }
}
