using System;
using System.Threading;
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Logging;
using Ixmeto.G5.Api.Internals;
using Ixmeto.G5.Api.System.Internals;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FunctionGenerator;
using Ixmeto.G5.ApplicationLogic.LicenseOptionsManager;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
    /// <summary>
    /// <see cref="FunctionGenerator"/> mediates access on the operating parameters of sinusoidal voltage and current output curve. The sinusoidal output overwrites the selected
    /// reguation model output with the value calculated by the <see cref="FunctionGenerator"/>.
    /// </summary>
    public sealed class FunctionGenerator : ApiBase
    {
        /// <summary>
        /// Every sub-object below is built once in the constructor and set to null on disconnect.
        /// </summary>
        private FuncGenerator _funcGenerator;
        private FunctionGeneratorBlockConfiguration _functionGeneratorBlockConfiguration;
        private FunctionGeneratorSequenceConfiguration _functionGeneratorSequenceConfiguration;
        private FunctionGeneratorSequenceManagement _functionGeneratorSequenceManagement;
        private FunctionGeneratorPreview _functionGeneratorPreview;
        private FunctionGeneratorPreviewOptimization _functionGeneratorPreviewOptimization;
        private FuncGeneratorPreview _preview;

        /// <summary>
        /// Gets the function generator state.
        /// </summary>
        /// <returns>The function generator state.</returns>
        public FunctionGeneratorState GetState()
        {
            // InvokeApiSpecific wraps the call, so after a disconnect the null generator never
            // gets dereferenced.
            return InvokeApiSpecific(() => _funcGenerator.GetState());
        }

        /// <summary>
        /// Sets the command for function generator.
        /// </summary>
        /// <param name="command">The command.</param>
        public void SetCommand(FunctionGeneratorCommand command)
        {
            InvokeApiSpecific(() =>
            {
                var result = true;
                switch (command)
                {
                    case FunctionGeneratorCommand.Enable:
                        // Enable and Disable switch the general sequence enable flag in the shared
                        // sequence settings instead of sending a command; every other command goes
                        // to the generator.
                        FuncGenSequenceSettings.GeneralEnable = true;
                        break;
                    case FunctionGeneratorCommand.Disable:
                        FuncGenSequenceSettings.GeneralEnable = false;
                        break;
                    default:
                        result = _funcGenerator.SetCommand(command);
                        break;
                }

                // For Enable and Disable the result is always true, because changing the flag has no
                // failure result.
                return result;


            });
        }

        /// <summary>
        /// Gets the cycle time when the function generator state is started.
        /// </summary>
        /// <returns>The frequency or cycle time.</returns>
        public Single GetCycleTime()
        {
            return InvokeApiSpecific(() => _funcGenerator.GetCycleTime());
        }

        /// <summary>
        /// Gets the function generator block configuration.
        /// </summary>
        /// <returns>The function generator block configuration.</returns>
        public FunctionGeneratorBlockConfiguration GetFunctionGeneratorBlockConfiguration()
        {
            // These getters return the stored objects directly with no initialization check, so
            // after a disconnect they return null.
            return _functionGeneratorBlockConfiguration;
        }

        /// <summary>
        /// Gets the function generator sequence configuration.
        /// </summary>
        /// <returns>The function generator sequence configuration.</returns>
        public FunctionGeneratorSequenceConfiguration GetFunctionGeneratorSequenceConfiguration()
        {
            return _functionGeneratorSequenceConfiguration;
        }

        /// <summary>
        /// Gets the function generator sequence management.
        /// </summary>
        /// <returns>The function generator sequence management.</returns>
        public FunctionGeneratorSequenceManagement GetFunctionGeneratorSequenceManagement()
        {
            return _functionGeneratorSequenceManagement;
        }

        /// <summary>
        /// Gets the function generator preview object.
        /// </summary>
        /// <returns>The function generator preview.</returns>
        public FunctionGeneratorPreview GetFunctionGeneratorPreview()
        {
            return _functionGeneratorPreview;
        }

        /// <summary>
        /// Interfaces which is only for development purpose. There is no guarantee for the stability and the completeness of this interface.
        /// </summary>
        /// <returns></returns>
        [Obsolete("This method is for development purpose only. It will not be supported and may change without notification.")]
        public FunctionGeneratorPreviewOptimization GetFunctionGeneratorPreviewOptimization()
        {
            return _functionGeneratorPreviewOptimization;
        }


        #region Properties

        private FuncGenSequenceSettings FuncGenSequenceSettings { get; }
        internal FuncGenSequenceControl FuncGenSequenceControl { get; set; }

        #endregion

        private FunctionGenerator() { } // forcing factory creation

        internal FunctionGenerator(ISystem system, ILogging logger, byte callerId, ReaderWriterLockSlim apiLockObject, ReaderWriterLockSlim apiPreviewLockObject,
            ILicensingOptionsManager licensingOptionsManager, IValueItemUpdateDiscriminatorBase valueItemUpdateDiscriminator) : base(logger, apiLockObject, apiPreviewLockObject)
        {
            // The caller id is stored first, so the generator and all sub-objects receive the
            // real caller id; SetConnection at the end of the constructor stores it again.
            CallerId = callerId;
            _funcGenerator = new FuncGenerator(system, logger, callerId);
            _funcGenerator.SetConnection(true, CallerId);
            // All preview, block and sequence objects share this single preview instance and the
            // same two locks, so they operate on one common state.
            _preview = new FuncGeneratorPreview(system, logger, apiLockObject, apiPreviewLockObject, licensingOptionsManager, valueItemUpdateDiscriminator, CallerId);
            _functionGeneratorPreview = new FunctionGeneratorPreview(this, _preview, system, logger, apiLockObject, apiPreviewLockObject, CallerId);
            _functionGeneratorPreviewOptimization = new FunctionGeneratorPreviewOptimization(this, _preview, logger, apiLockObject, apiPreviewLockObject, CallerId);
            _functionGeneratorBlockConfiguration = new FunctionGeneratorBlockConfiguration(_preview, logger, apiLockObject, apiPreviewLockObject, CallerId);
            _functionGeneratorSequenceConfiguration = new FunctionGeneratorSequenceConfiguration(this, _preview, logger, apiLockObject, apiPreviewLockObject, CallerId);
            _functionGeneratorSequenceManagement = new FunctionGeneratorSequenceManagement(system, this, _preview, logger, apiLockObject, apiPreviewLockObject, CallerId);
            // Taken from the preview instance, so the Enable and Disable commands write into the same
            // sequence settings that the sequence objects use.
            FuncGenSequenceSettings = _preview.SequenceSettings;
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;
            // On disconnect, each sub-object is disconnected before its reference is dropped; the
            // order matches the constructor except that the preview is released second.
            if (!Initialized)
            {
                _funcGenerator.SetConnection(false, 0);
                _funcGenerator = null;

                _preview.SetConnection(false, 0);
                _preview = null;

                _functionGeneratorPreview.SetConnection(false, 0);
                _functionGeneratorPreview = null;

                _functionGeneratorPreviewOptimization.SetConnection(false, 0);
                _functionGeneratorPreviewOptimization = null;

                _functionGeneratorBlockConfiguration.SetConnection(false, 0);
                _functionGeneratorBlockConfiguration = null;

                _functionGeneratorSequenceConfiguration.SetConnection(false, 0);
                _functionGeneratorSequenceConfiguration = null;

                _functionGeneratorSequenceManagement.SetConnection(false, 0);
                _functionGeneratorSequenceManagement = null;
            }
        }
    }
}
