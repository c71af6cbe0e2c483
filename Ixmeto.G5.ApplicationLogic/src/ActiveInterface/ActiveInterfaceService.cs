/*
 * Wraps the connected system's active-interface control and information objects behind one
 * service. Every call to the device passes the fixed ServiceId. Every public method goes through
 * CheckIfExecutionIsPossible first, either directly or through a method it calls.
 * GetActiveInterfaceInformation and the two-argument SaveConfiguration hold a write guard on a
 * shared lock, so their multi-step sequences do not overlap with each other.
 */
namespace Ixmeto.G5.ApplicationLogic.ActiveInterface
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Ch.Ixmeto.Common.Syncronisation;
    using Ixmeto.G5.ApplicationLogic.Base.System;
    using Ixmeto.G5.Common;
    using Ixmeto.G5.Resources.Resources;
    using Ixmeto.Common.DeviceControl.CommonSystem;

    public class ActiveInterfaceService : IActiveInterfaceService
    {
	    /// <summary>
	    /// This is the lock wait, in milliseconds, given to every WriteGuard in this class.
	    /// </summary>
	    private const int TimeOutTimeInMs = 5000;

        /// <summary>
        /// This value is passed as the last argument of every ActiveInterfaceControl and
        /// ActiveInterfaceInformation call.
        /// </summary>
        private const byte ServiceId = 0;

        public ActiveInterfaceService(ICommonSystemWrapper commonSystemWrapper)
        {
            // A null wrapper is rejected before its CommonSystem property is read.
            if (commonSystemWrapper == null)
            {
                throw new ArgumentNullException(nameof(commonSystemWrapper));
            }

            // The cast runs before the null check, so a null CommonSystem raises
            // ArgumentException, while a non-null object that is not an ISystem makes the cast
            // itself throw.
            System = (ISystem)commonSystemWrapper.CommonSystem ?? throw new ArgumentException($"Property '{nameof(commonSystemWrapper.CommonSystem)}' of argument {nameof(commonSystemWrapper)} should not be null.");
            // SupportsRecursion lets a thread that already holds this lock enter it again.
            ReaderWriterLockSlim = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        }

        private ISystem System { get; }

        private ReaderWriterLockSlim ReaderWriterLockSlim { get; }

        /// <inheritdoc />
        public void SetAccessMode(ActiveInterfaceAccessMode accessMode)
        {
            CheckIfExecutionIsPossible();
            System.ActiveInterfaceControl.SetAccessMode(accessMode, ServiceId);
        }

        /// <inheritdoc />
        public ActiveInterfaceAccessMode GetAccessMode()
        {
            CheckIfExecutionIsPossible();
            return System.ActiveInterfaceControl.GetAccessMode(ServiceId);
        }

        /// <inheritdoc />
        public ActiveInterfaceInformationDetails GetActiveInterfaceInformation()
        {
            // Holding the lock keeps the active id that is read and the information fetched for
            // that id within one guarded sequence.
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                CheckIfExecutionIsPossible();
                var activeId = System.ActiveInterfaceControl.GetActiveId(ServiceId);
                return (ActiveInterfaceInformationDetails)System.ActiveInterfaceInformation.GetActiveInterfaceInformationData(activeId, ServiceId);
            }
        }

        /// <inheritdoc />
        public bool HasActiveInterface()
        {
            CheckIfExecutionIsPossible();
            var interfaceId = System.ActiveInterfaceControl.GetSelfInterfaceId(ServiceId);
            // The result is true only when the currently active id equals this service's own
            // interface id.
            return System.ActiveInterfaceControl.GetActiveId(ServiceId) == interfaceId;
        }

        /// <inheritdoc />
        public IList<ActiveInterfaceInformationDetails> GetConnectedInterfaces(CancellationToken cancellationToken)
        {
            CheckIfExecutionIsPossible();
            // The token is passed through to the device call. Entries that are not connected are
            // dropped before each one is cast to ActiveInterfaceInformationDetails.
            return System.ActiveInterfaceInformation.GetAllActiveInterfaceInformationData(cancellationToken, ServiceId)
                .Where(x => x.IsConnected)
                .Select(x => (ActiveInterfaceInformationDetails)x)
                .ToList();
        }

        /// <inheritdoc />
        public void RequestInterface()
        {
            CheckIfExecutionIsPossible();
            System.ActiveInterfaceControl.RequestInterface(ServiceId);
        }

        /// <inheritdoc />
        public void RequestInterface(ActiveInterfaceAccessMode activeInterfaceAccessMode)
        {
            // The access mode is set only after the request returns, so if the request throws, the
            // mode is left unchanged.
            RequestInterface();
            SetAccessMode(activeInterfaceAccessMode);
        }

        /// <inheritdoc />
        public void TransferInterface(ActiveInterfaceId interfaceId)
        {
            // The connection check runs before the argument check, so a disconnected system
            // reports InvalidOperationException even for Internal.
            CheckIfExecutionIsPossible();
            // Internal (user control) can't be handed over; it has to be requested instead.
            if (interfaceId == ActiveInterfaceId.Internal)
            {
                throw new ArgumentException(Ixmeto.G5.Resources.Resources.StringResources.ActiveInterfaceMustBeRequested);
            }

            System.ActiveInterfaceControl.TransferInterface(interfaceId, ServiceId);
        }


        /// <inheritdoc />
        public void SaveConfiguration(ActiveInterfaceId interfaceId)
        {
            // The current mode is read outside the lock, and the overload then reapplies it.
            var accessMode = GetAccessMode();
            SaveConfiguration(interfaceId, accessMode);
        }

        /// <inheritdoc />
        public void SaveConfiguration(ActiveInterfaceId interfaceId, ActiveInterfaceAccessMode accessMode)
        {
            using (new WriteGuard(ReaderWriterLockSlim, TimeOutTimeInMs))
            {
                CheckIfExecutionIsPossible();
                // The own id is captured before the request so it can be compared with the target
                // afterwards.
                var interfaceIdBeforeRestore = System.ActiveInterfaceControl.GetSelfInterfaceId(ServiceId);
                RequestInterface(accessMode);
                // The transfer happens only when the target differs from the id read before the
                // request. For example, if the own id and the target are the same, the sequence
                // ends after the request.
                if (interfaceId != interfaceIdBeforeRestore)
                {
                    TransferInterface(interfaceId);
                }
            }
        }

        /// <inheritdoc />
        public void SetInterfaceName(string interfaceName)
        {
            CheckIfExecutionIsPossible();
            System.ActiveInterfaceControl.SetSelfName(interfaceName, ServiceId);
        }

        /// <inheritdoc />
        public void SetGroupId(ActiveInterfaceGroupId activeInterfaceGroupId)
        {
            CheckIfExecutionIsPossible();
            System.ActiveInterfaceControl.SetSelfGroupId(activeInterfaceGroupId, ServiceId);
        }

        /// <inheritdoc />
        public ActiveInterfaceId GetSelfInterfaceId()
        {
            CheckIfExecutionIsPossible();
            return System.ActiveInterfaceControl.GetSelfInterfaceId(ServiceId);
        }

        private void CheckIfExecutionIsPossible()
        {
            // ISystem is cast back to ICommonSystem to read IsConnected. A missing control or
            // information object counts as not connected.
            if (!((ICommonSystem)System).IsConnected || System.ActiveInterfaceControl == null || System.ActiveInterfaceInformation == null)
            {
                throw new InvalidOperationException("System is not connected.");
            }
        }
    }
}
