/*
 * Gives API callers previews of the function generator output by forwarding to a shared
 * Internals.FuncGeneratorPreview. It also finds invalid ranges from the preview's block and
 * sequence settings and the system's controller mode. Every public call holds a write guard on the
 * preview lock passed in by the caller. Wrappers that share that lock therefore run their preview
 * work one at a time. The constructor marks the instance connected with the given caller id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.Logging;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.FunctionGeneratorWrapper;
using Ixmeto.G5.ApplicationLogic.Base.System;

namespace Ixmeto.G5.Api.System
{
    public sealed class FunctionGeneratorPreview : ApiBase
    {
        private FunctionGenerator FunctionGenerator { get; }

        private Internals.FuncGeneratorPreview Preview { get; }

        private FunctionGeneratorPreviewInvalidRangeIdentifier InvalidRangeIdentifier { get; }

        private ISystem System { get; }
        
        /// <summary>
        /// Private, so instances are built only through the internal constructor that wires in the
        /// preview, system and locks.
        /// </summary>
        private FunctionGeneratorPreview()
        {
        }

        internal FunctionGeneratorPreview(FunctionGenerator functionGenerator, Internals.FuncGeneratorPreview preview, ISystem system, ILogging logger, ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject, byte callerId) 
            : base(logger, apiLockObject, apiPreviewLockObject)
        {
            System = system;
            Preview = preview;
            FunctionGenerator = functionGenerator;
            InvalidRangeIdentifier = new FunctionGeneratorPreviewInvalidRangeIdentifier();
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Only records the caller id and the connected flag; this wrapper owns no inner control
        /// object that would need disconnecting.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }

        public List<Tuple<float, float>> CalculatePreview(float duration)
        {
            return InvokeApiSpecific(() =>
            {
                // A write guard rather than a read guard: the calculation runs on the shared
                // preview object, so concurrent preview calls through this lock are serialized.
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Preview.CalculatePreview(duration);
                }
            });
        }

        public List<Tuple<float, float>> CalculatePreview(float duration, float startTime)
        {
            return InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Preview.CalculatePreview(duration, startTime);
                }
            });
        }

        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public List<Tuple<float, float>> GetInvalidRangesInPreview(float previewStartTime, float previewStopTime)
        {
            // This method does not go through InvokeApiSpecific. It checks the initialized state
            // itself and routes any failure through LogAndWrapException before rethrowing.
            ThrowExceptionIfNotInitialized();
            try
            {
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    // Block and sequence configurations are read from the preview on every call.
                    // If System.ReferenceValues is null, the null-conditional passes null as the
                    // controller mode instead of throwing.
                    return InvalidRangeIdentifier.GetInvalidRanges(previewStartTime, previewStopTime, Preview.BlockSettings.GetFuncGenBlockConfiguration(), Preview.SequenceSettings.GetFuncGenSequenceConfiguration(), System.ReferenceValues?.GetControllerMode(0));
                }
            }
            catch (Exception ex)
            {
                throw LogAndWrapException(ex);
            }
        }
    }
}
