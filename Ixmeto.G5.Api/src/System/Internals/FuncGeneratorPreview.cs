/*
 * Computes preview curves of a function-generator sequence from its own settings objects instead
 * of driving the device. The constructor builds FuncGenBlockSettings and FuncGenSequenceSettings
 * against pseudo-offline system constraints, guarded by a fresh recursive lock, and
 * SetConnection(true) initializes both and creates the FuncGen wrapper. Each preview call turns a
 * duration and optional start time into a start/stop window, reads the current block, sequence and
 * constraint configurations, and hands them to the wrapper for raw, optimized or envelope points.
 * SetConnection(false) disposes both settings objects and sets all three references to null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.Common.DeviceControl.CommonSystem;
using Ixmeto.Common.DeviceControl.ValueItems;
using FuncGen = Ixmeto.G5.FunctionGeneratorWrapper.FunctionGenerator;
using Ixmeto.G5.FunctionGeneratorWrapper;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class FuncGeneratorPreview : Api.Internals.ApiBase
    {
        /// <summary>
        /// Created in SetConnection(true), not in the constructor body.
        /// </summary>
        private FuncGen FunctionGenerator { get; set; }
        /// <summary>
        /// Internal setters let other API code reach the settings that previews read.
        /// </summary>
        internal FuncGenBlockSettings BlockSettings { get; set; }
        internal FuncGenSequenceSettings SequenceSettings { get; set; }

        internal FuncGeneratorPreview(ISystem system, ILogging logger,
            ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject,
            ILicensingOptionsManager licensingOptionsManager,
            IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator,
            byte callerId = 0)
            : base(logger,apiLockObject, apiPreviewLockObject)
        {
            // This new recursive lock, not the apiPreviewLockObject parameter, is the one handed
            // to both settings objects below.
            var apiPreviewLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

            // Construction and initialization of the settings run while this lock is held for
            // writing.
            using (new WriteGuard(apiPreviewLock))
            {
                // Constraints come from the pseudo-offline configuration over a SystemWrapper;
                // previews later read them back through BlockSettings.SystemConstraints.
                ISystemConstraints systemConstraints = new SystemConstraints(new SystemWrapper(system), SystemConstraintsConfiguration.GetPseudoOfflineConstraints());
                // Both settings objects use the 1 Hz update frequency and share the same lock,
                // licensing manager and update discriminator.
                BlockSettings = new FuncGenBlockSettings(licensingOptionsManager, system, systemConstraints, IoItemUpdateFrequencyT.E1Hz, apiPreviewLock, false, logger, valueItemUpdateDiscriminator);
                // Takes BlockSettings, so block settings have to be built first.
                SequenceSettings = new FuncGenSequenceSettings(licensingOptionsManager, system, systemConstraints, BlockSettings, IoItemUpdateFrequencyT.E1Hz, apiPreviewLock, logger, valueItemUpdateDiscriminator);

                // Runs inside the write guard, so InitializeSystem on both settings happens under
                // the lock.
                SetConnection(true, callerId);
            }
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            if (Initialized)
            {
                // Block settings are initialized before sequence settings, matching the order they
                // were built in.
                BlockSettings.InitializeSystem();
                SequenceSettings.InitializeSystem();
                FunctionGenerator = new FuncGen();
            }
            else
            {
                // Disposed before the references are cleared, so each settings object is released
                // exactly once here.
                BlockSettings.Dispose();
                SequenceSettings.Dispose();
                BlockSettings = null;
                SequenceSettings = null;
                FunctionGenerator = null;
            }
        }

        /// <summary>
        /// Raw preview from time 0 to duration; float.Epsilon is passed as the error tolerance.
        /// </summary>
        internal List<Tuple<float, float>> CalculatePreview(float duration)
        {
            var startTime = 0f;
            var stopTime = duration;
            return GeneratePreviewPoints(startTime, stopTime, PreviewType.Raw, float.Epsilon);
        }

        internal List<Tuple<float, float>> CalculatePreview(float duration, float startTime)
        {
            // Example: duration 2 and startTime 3 give a window from 3 to 5.
            var stopTime = duration + startTime;
            return GeneratePreviewPoints(startTime, stopTime, PreviewType.Raw, float.Epsilon);
        }

        internal List<Tuple<float, float>> CalculateOptimizedPreview(float duration, float maximalOptimizationErrorAllowed)
        {
            var startTime = 0f;
            var stopTime = duration;
            // Same window as the raw overload, but the caller's tolerance is passed to the
            // optimized preview.
            return GeneratePreviewPoints(startTime, stopTime, PreviewType.Optimized, maximalOptimizationErrorAllowed);
        }

        internal List<Tuple<float, float>> CalculateOptimizedPreview(float duration, float startTime, float maximalOptimizationErrorAllowed)
        {
            var stopTime = duration + startTime;
            return GeneratePreviewPoints(startTime, stopTime, PreviewType.Optimized, maximalOptimizationErrorAllowed);
        }

        /// <summary>
        /// Envelope points are three-float tuples; the points-per-period count is passed through
        /// unchecked.
        /// </summary>
        internal List<Tuple<float, float, float>> CalculateEnvelopePreview(float duration, int numberOfPreviewPointsPerPeriod)
        {
            var startTime = 0f;
            var stopTime = duration;
            return GeneratePreviewEnvelopePoints(startTime, stopTime, numberOfPreviewPointsPerPeriod);
        }

        internal List<Tuple<float, float, float>> CalculateEnvelopePreview(float duration, float startTime, int numberOfPreviewPointsPerPeriod)
        {
            var stopTime = duration + startTime;
            return GeneratePreviewEnvelopePoints(startTime, stopTime, numberOfPreviewPointsPerPeriod);
        }

        /// <summary>
        /// Configurations are read on every call, so the preview reflects the latest block and
        /// sequence settings.
        /// </summary>
        private List<Tuple<float, float>> GeneratePreviewPoints(float startTime, float stopTime,
            PreviewType previewType, float maximalOptimizationErrorAllowed)
        {
            var funcGenBlockConfiguration = BlockSettings.GetFuncGenBlockConfiguration();
            var systemConstraintsConfiguration = BlockSettings.SystemConstraints.GetSystemConstraintsConfiguration();
            var funcGenSequenceConfiguration = SequenceSettings.GetFuncGenSequenceConfiguration();

            return FunctionGenerator.GeneratePreviewPoints(startTime, stopTime, funcGenBlockConfiguration,
                funcGenSequenceConfiguration, systemConstraintsConfiguration, previewType, maximalOptimizationErrorAllowed);
        }

        private List<Tuple<float, float, float>> GeneratePreviewEnvelopePoints(float startTime, float stopTime, int numberOfPreviewPointsPerPeriod)
        {
            var funcGenBlockConfiguration = BlockSettings.GetFuncGenBlockConfiguration();
            var systemConstraintsConfiguration = BlockSettings.SystemConstraints.GetSystemConstraintsConfiguration();
            var funcGenSequenceConfiguration = SequenceSettings.GetFuncGenSequenceConfiguration();

            return FunctionGenerator.GenerateEnvelopePreviewPoints(startTime, stopTime, funcGenBlockConfiguration,
                funcGenSequenceConfiguration, systemConstraintsConfiguration, numberOfPreviewPointsPerPeriod);
        }

        /// <summary>
        /// Uses block and sequence configuration only, without the constraints; takes a double
        /// period count and returns a float duration.
        /// </summary>
        internal float CalculateDurationForPeriods(double numberOfPeriods)
        {
            var funcGenBlockConfiguration = BlockSettings.GetFuncGenBlockConfiguration();
            var funcGenSequenceConfiguration = SequenceSettings.GetFuncGenSequenceConfiguration();

            return FunctionGenerator.GetDurationForPeriods(funcGenBlockConfiguration, funcGenSequenceConfiguration, numberOfPeriods);
        }
    }
}
