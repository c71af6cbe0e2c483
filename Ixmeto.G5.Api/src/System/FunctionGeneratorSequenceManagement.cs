/*
 * Manages stored function generator sequences for API callers. It reads the current sequence's
 * number, name and time stamp, stores, deletes and lists sequences, and sets which one loads
 * automatically. Most calls forward to a FuncGenManagement that each instance creates from the
 * system, logger and caller id. Loading instead goes through the SequenceSettings of the preview
 * object passed in. Reads take a read guard and changes a write guard on the main API lock.
 * Disconnecting through SetConnection releases the management object.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.Logging;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    public sealed class FunctionGeneratorSequenceManagement : ApiBase
    {
        /// <summary>
        /// Only LoadSequence uses the preview, to reach its SequenceSettings.
        /// </summary>
        private Internals.FuncGeneratorPreview Preview { get; set; }

        private FunctionGenerator FunctionGenerator { get; }

        private FuncGenManagement FuncGenManagement { get; set; }

        private FunctionGeneratorSequenceManagement()
        {
        }

        internal FunctionGeneratorSequenceManagement(ISystem system, FunctionGenerator functionGenerator, Internals.FuncGeneratorPreview preview, ILogging logger, ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject, byte callerId) 
            : base(logger, apiLockObject, apiPreviewLockObject)
        {
            Preview = preview;
            // Each wrapper owns its own FuncGenManagement, built with the same caller id as the
            // wrapper.
            FuncGenManagement = new FuncGenManagement(system, logger, callerId);
            FunctionGenerator = functionGenerator;
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
            // On disconnect the management object is disconnected with caller id 0 and the
            // reference is dropped; reconnecting through this method does not rebuild it.
            if (!Initialized)
            {
                FuncGenManagement.SetConnection(false, 0);
                FuncGenManagement = null;
            }
        }

        public uint GetSequenceNumber()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.GetSequenceNumber();
                }
            });
        }

        public string GetSequenceName()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.GetSequenceName();
                }
            });
        }

        public DateTime GetSequenceTimeStamp()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.GetSequenceTimeStamp();
                }
            });
        }

        public void StoreSequence(uint number)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // The lambda returns the result of StoreSequence, but this void method drops
                    // it.
                    return FuncGenManagement.StoreSequence(number);
                }
            });
        }

        public void StoreSequence(uint number, string name)
        {
            // The name is set under its own write guard, and the lock is released before
            // StoreSequence(number) takes it again. The two steps are not one locked operation.
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.SetSequenceName(name);
                }
            });
            // Storing runs after the name is set, so the name is already in place when the
            // sequence is stored.
            StoreSequence(number);
        }

        /// <summary>
        /// Returns int while the stored sequence numbers elsewhere are uint; the value is passed on
        /// exactly as FuncGenManagement reports it.
        /// </summary>
        public int GetAutoLoadSequenceNumber()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.GetAutoLoadSequenceNumber();
                }
            });
        }

        public void SetAutoLoadSequenceNumber(int sequenceNumber)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.SetAutoLoadSequenceNumber(sequenceNumber);
                }
            });
        }

        public void DeleteSequence(uint sequenceNumber)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.DeleteSequence(sequenceNumber);
                }
            });
        }

        public void LoadSequence(uint sequenceNumber)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // Loads through the preview's SequenceSettings with this wrapper's CallerId
                    // rather than through FuncGenManagement. Loading therefore acts on the same
                    // settings object the preview calculations read.
                    return Preview.SequenceSettings.LoadSequenceFromFlash(sequenceNumber, CallerId);
                }
            });
        }

        public IList<ISequenceInformation> GetSequenceInformationList()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.GetSequenceInformations();
                }
            });
        }

        public uint GetNumberOfSequences()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenManagement.GetNumberOfSequences();
                }
            });
        }
    }
}
