/*
 * Drives a function generator through the IFunctionGeneratorSequenceControl exposed by the
 * ISystem: enable, disable, pause, resume, stop, trigger and command, plus queries for enabled and
 * paused state, trigger mode, state and cycle time. Each call passes CallerId and returns the
 * control object's result unchanged. The constructor rejects a null system and then calls
 * SetConnection, which fetches the control object used by all methods.
 */
using System;
using Ch.Ixmeto.Common.Syncronisation;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class FuncGenerator : Api.Internals.ApiBase
    {
        private readonly ISystem _system;

        /// <summary>
        /// Fetched again from the system on every SetConnection call.
        /// </summary>
        private IFunctionGeneratorSequenceControl SequenceControl { get; set; }

        private FuncGenerator()
        { }

        /// <summary>
        /// callerId defaults to 0 when not supplied.
        /// </summary>
        internal FuncGenerator(ISystem system, ILogging logger,
            byte callerId = 0)
            : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            SequenceControl = _system.FunctionGeneratorSequenceControl;
        }

        internal bool Enable()
        {
            return SequenceControl.Enable(CallerId);
        }

        internal bool Disable()
        {
            return SequenceControl.Disable(CallerId);
        }

        internal bool IsEnabled()
        {
            return SequenceControl.IsEnabled(CallerId);
        }

        /// <summary>
        /// Pause maps to Suspend on the control object, and IsPaused below maps to IsSuspended.
        /// </summary>
        internal bool Pause()
        {
            return SequenceControl.Suspend(CallerId);
        }

        internal bool Resume()
        {
            return SequenceControl.Resume(CallerId);
        }

        internal bool Stop()
        {
            return SequenceControl.Stop(CallerId);
        }

        /// <summary>
        /// Unlike FuncGenSequenceControl, this reads the trigger mode from the sequence control
        /// object, already in the Common type.
        /// </summary>
        internal FunctionGeneratorTriggerMode GetTriggerMode()
        {
            return SequenceControl.GetTriggerMode(CallerId);
        }

        internal bool Trigger()
        {
            return SequenceControl.Trigger(CallerId);
        }

        internal bool IsPaused()
        {
            return SequenceControl.IsSuspended(CallerId);
        }

        /// <summary>
        /// Legacy state and state are two separate types read from the same control object.
        /// </summary>
        internal FunctionGeneratorLegacyState GetLegacyState()
        {
            return SequenceControl.GetLegacyState(CallerId);
        }

        internal FunctionGeneratorState GetState()
        {
            return SequenceControl.GetState(CallerId);
        }

        /// <summary>
        /// The command is passed through as is; the bool comes from the control object.
        /// </summary>
        internal bool SetCommand(FunctionGeneratorCommand command)
        {
            return SequenceControl.SetCommand(command, CallerId);
        }

        internal float GetCycleTime()
        {
            return SequenceControl.GetCycleTime(CallerId);
        }
    }
}
