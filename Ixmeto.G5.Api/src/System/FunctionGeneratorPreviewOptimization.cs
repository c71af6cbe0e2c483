/*
 * Exposes optimized, envelope and period-to-duration calculations of the shared preview object to
 * API callers; all of them are marked obsolete as development-only. Each method forwards its
 * arguments unchanged to Preview inside InvokeApiSpecific while holding a write guard on the
 * preview lock. Because that lock comes from the caller, sharing it with the plain preview wrapper
 * serializes both kinds of preview work. Construction marks the instance connected with the
 * supplied caller id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ixmeto.Common.Logging;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.G5.Api.Devices;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;

namespace Ixmeto.G5.Api.System
{
    public sealed class FunctionGeneratorPreviewOptimization : ApiBase
    {
        private FunctionGenerator FunctionGenerator { get; }

        private FuncGeneratorPreview Preview { get; }

        private FunctionGeneratorPreviewOptimization()
        {
        }

        /// <summary>
        /// The preview object and both locks come from the caller. Passing the same ones to the
        /// other function generator wrappers is what makes the lock exclude their preview calls
        /// too.
        /// </summary>
        internal FunctionGeneratorPreviewOptimization(FunctionGenerator functionGenerator, FuncGeneratorPreview preview, ILogging logger, ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject, byte callerId) 
            : base(logger, apiLockObject, apiPreviewLockObject)
        {
            Preview = preview;
            FunctionGenerator = functionGenerator;
            SetConnection(true, callerId);
        }

        /// <summary>
        /// Just flips the connected flag and stores the caller id; nothing held here needs
        /// releasing on disconnect.
        /// </summary>
        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
        }

        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public List<Tuple<float, float>> CalculateOptimizedPreview(float duration, float maximalOptimizationErrorAllowed)
        {
            // maximalOptimizationErrorAllowed is passed through without any range check here;
            // validation, if any, is left to the preview object.
            return InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Preview.CalculateOptimizedPreview(duration, maximalOptimizationErrorAllowed);
                }
            });
        }

        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public List<Tuple<float, float>> CalculateOptimizedPreview(float duration, float startTime, float maximalOptimizationErrorAllowed)
        {
            return InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Preview.CalculateOptimizedPreview(duration, startTime, maximalOptimizationErrorAllowed);
                }
            });
        }

        /// <summary>
        /// Returns three-value tuples, unlike the two-value pairs of the other previews.
        /// numberOfPreviewPointsPerPeriod is forwarded as given, including zero or negative values.
        /// </summary>
        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public List<Tuple<float, float, float>> CalculateEnvelopePreview(float duration, int numberOfPreviewPointsPerPeriod)
        {
            return InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Preview.CalculateEnvelopePreview(duration, numberOfPreviewPointsPerPeriod);
                }
            });
        }

        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public List<Tuple<float, float, float>> CalculateEnvelopePreview(float duration, float startTime, int numberOfPreviewPointsPerPeriod)
        {
            return InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Preview.CalculateEnvelopePreview(duration, startTime, numberOfPreviewPointsPerPeriod);
                }
            });
        }

        /// <summary>
        /// Takes the period count as a double and returns a float; the conversion from periods to a
        /// duration is done entirely by the preview object.
        /// </summary>
        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public float CalculateDurationForPeriods(double numberOfPeriods)
        {
            return InvokeApiSpecific(() =>
            {
                using (new WriteGuard(ApiPreviewLockObject, ApiTimeOutTimeInMilliSeconds))
                {
                    return Preview.CalculateDurationForPeriods(numberOfPeriods);
                }
            });
        }
    }
}
