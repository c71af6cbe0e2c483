/*
 * Forwards function-generator sequence management (sequence number, name, timestamp, store, load,
 * delete, auto-load number, listing and count) to the IFunctionGeneratorManagement that the
 * ISystem exposes, passing CallerId on each call. The constructor rejects a null system and then
 * calls SetConnection, which records caller id and connection flag and fetches the management
 * object; all other methods depend on that object having been fetched. Results come back
 * unchanged, except the timestamp, which is converted to a DateTime.
 */
using System;
using System.Collections.Generic;
using Ixmeto.Common;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System.Internals
{
    internal sealed class FuncGenManagement : Api.Internals.ApiBase
    {
        private readonly ISystem _system;

        /// <summary>
        /// Fetched again from the system on every SetConnection call, whatever the connected flag
        /// is.
        /// </summary>
        private IFunctionGeneratorManagement FunctionGeneratorManagement { get; set; }

        /// <summary>
        /// Private, so instances come only from the constructor that takes a system.
        /// </summary>
        private FuncGenManagement()
        { }

        internal FuncGenManagement(ISystem system, ILogging logger, byte callerId)
            : base(logger)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));

            // Must follow the assignment of _system, because SetConnection reads
            // _system.FunctionGeneratorManagement.
            SetConnection(true, callerId);
        }

        protected internal override void SetConnection(bool connected, byte callerId)
        {
            CallerId = callerId;
            Initialized = connected;

            FunctionGeneratorManagement = _system.FunctionGeneratorManagement;
        }

        internal uint GetSequenceNumber()
        {
            return FunctionGeneratorManagement.GetSequenceNumber(CallerId);
        }

        internal bool SetSequenceNumber(uint number)
        {
            return FunctionGeneratorManagement.SetSequenceNumber(number, CallerId);
        }

        internal string GetSequenceName()
        {
            return FunctionGeneratorManagement.GetSequenceName(CallerId);
        }

        internal bool SetSequenceName(string name)
        {
            return FunctionGeneratorManagement.SetSequenceName(name, CallerId);
        }

        internal DateTime GetSequenceTimeStamp()
        {
            var timestamp = FunctionGeneratorManagement.GetSequenceTimeStamp(CallerId);
            // The raw timestamp from the management object becomes a DateTime through
            // TimeStampConverter.ConvertToTimeStamp.
            return Ixmeto.Common.TimeStampConverter.ConvertToTimeStamp(timestamp);
        }

        internal bool StoreSequence(uint number)
        {
            // Selects the sequence number first so the following store acts on it; the bool from
            // this step is not checked, and only the store result is returned.
            FunctionGeneratorManagement.SetSequenceNumber(number, CallerId);

            return FunctionGeneratorManagement.StoreSequence(CallerId);
        }

        /// <summary>
        /// The auto-load number is an int, while other sequence numbers in this class are uint.
        /// </summary>
        internal int GetAutoLoadSequenceNumber()
        {
            return FunctionGeneratorManagement.GetAutoLoadSequenceNumber(CallerId);
        }

        internal bool SetAutoLoadSequenceNumber(int sequenceNumber)
        {
            return FunctionGeneratorManagement.SetAutoLoadSequenceNumber(sequenceNumber, CallerId);
        }

        internal bool DeleteSequence(uint sequenceNumber)
        {
            return FunctionGeneratorManagement.DeleteSequence(sequenceNumber, CallerId);
        }

        internal bool LoadSequence(uint sequenceNumber)
        {
            return FunctionGeneratorManagement.LoadSequence(sequenceNumber, CallerId);
        }

        internal IList<ISequenceInformation> GetSequenceInformations()
        {
            return FunctionGeneratorManagement.GetSequenceInformationList(CallerId);
        }

        internal uint GetNumberOfSequences()
        {
            return FunctionGeneratorManagement.GetNumberOfSequences(CallerId);
        }
    }
}
