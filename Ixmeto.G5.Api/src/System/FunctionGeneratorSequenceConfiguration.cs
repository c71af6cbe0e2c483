/*
 * Lets API callers read and change sequence settings: the delay between block repetitions, the
 * repetition count, the trigger mode and the behaviour when the sequence finishes. The constructor
 * builds a FuncGenSequenceControl over the preview's SequenceSettings and gives the same instance
 * to the FunctionGenerator, so both work through one control object. Getters take a read guard and
 * setters a write guard on the main API lock, so reads may overlap but a write excludes them.
 * Disconnecting through SetConnection releases the control.
 */
using System.Threading;
using Ixmeto.Common.Logging;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    public sealed class FunctionGeneratorSequenceConfiguration : ApiBase
    {
        /// <summary>
        /// Has a setter because SetConnection clears it on disconnect.
        /// </summary>
        private FuncGenSequenceControl FuncGenSequenceControl { get; set; }

        private FunctionGenerator FunctionGenerator { get; }

        private FunctionGeneratorSequenceConfiguration()
        {
        }

        /// <summary>
        /// The assignment to FunctionGenerator.FuncGenSequenceControl replaces whatever control the
        /// generator held before with the one created here.
        /// </summary>
        internal FunctionGeneratorSequenceConfiguration(FunctionGenerator functionGenerator, Internals.FuncGeneratorPreview preview, ILogging logger, ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject, byte callerId) 
            : base(logger, apiLockObject, apiPreviewLockObject)
        {
            FuncGenSequenceControl = new FuncGenSequenceControl(preview.SequenceSettings, logger, callerId);
            FunctionGenerator = functionGenerator;
            FunctionGenerator.FuncGenSequenceControl = FuncGenSequenceControl;
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
            // On disconnect the inner control is disconnected with caller id 0 before the
            // reference is dropped. Calling this method again with connected true does not
            // recreate it.
            if (!Initialized)
            {
                FuncGenSequenceControl.SetConnection(false, 0);
                FuncGenSequenceControl = null;
            }
        }

        public float GetDelayBetweenBlockRepetitions()
        {
            return InvokeApiSpecific(() =>
            {
                // Guards on ApiLockObject, not the preview lock: sequence settings fall under the
                // main API lock.
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenSequenceControl.GetDelayBetweenBlocks();
                }
            });
        }

        public void SetDelayBetweenBlockRepetitions(float delay)
        {
            InvokeApiSpecific(() =>
            {
                // The delay is forwarded as given; any range check belongs to
                // FuncGenSequenceControl.
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    FuncGenSequenceControl.SetDelayBetweenBlocks(delay);
                }
            });
        }

        public uint GetBlockRepetitions()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenSequenceControl.GetBlockRepetitions();
                }
            });
        }

        /// <summary>
        /// repeats is unsigned, so negative counts cannot reach the control; 0 is passed through
        /// unchanged.
        /// </summary>
        public void SetBlockRepetitions(uint repeats)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    FuncGenSequenceControl.SetBlockRepetitions(repeats);
                }
            });
        }

        public FunctionGeneratorTriggerMode GetTriggerMode()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenSequenceControl.GetTriggerMode();
                }
            });
        }

        public void SetTriggerMode(FunctionGeneratorTriggerMode triggerMode)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    FuncGenSequenceControl.SetTriggerMode(triggerMode);
                }
            });
        }

        public FunctionGeneratorSequenceFinishBehaviour GetSequenceFinishBehaviour()
        {
            return InvokeApiSpecific(() =>
            {
                using (new ReadGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return FuncGenSequenceControl.GetSequenceFinishBehaviour();
                }
            });
        }

        public void SetSequenceFinishBehaviour(FunctionGeneratorSequenceFinishBehaviour behaviour)
        {
            InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    FuncGenSequenceControl.SetSequenceFinishBehaviour(behaviour);
                }
            });
        }
    }
}
