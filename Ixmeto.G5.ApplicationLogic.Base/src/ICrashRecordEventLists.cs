using System;
using System.Collections.Generic;
using System.Threading;



using Ixmeto.G5.ApplicationLogic.Base.Board;

// Do not add any other using statements! This way removing unused using statements should cause compiler errors.

namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>Interface for crash record event lists.</summary>
    public partial interface ICrashRecordEventLists
    {
        /// <summary>Gets the number of events.</summary>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns></returns>
        uint GetNumberOfEvents(byte callerId = 0);

        /// <summary>Gets crash recorder events. Note that this operation might take some time.
        /// If you do not need all events the other operations provide filtering mechanics. But these only 'cut' the output dictionary entries and do not minimize fetch time (as we always fetch all events from the device crash recorders).</summary>
        /// <param name="eventTypeSelection">Bitflags indicating the event types to be retrieved.</param>
        /// <param name="cancellationToken">A cancellation signal.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// A dictionary mapping the board to the associated events.
        /// </returns>
        /// <remarks>
        /// Crashrecords in an <see cref="ECrashRecordEventListGroup"/> object list are serially saved in a ringbuffer. On retrieval the count parameter sets the number of events which are read from the ringbuffer with the first oldest event.
        /// This same ringbuffer can also be read with the parameters timeStampStart and timeStampEnd. With these parameters the count parameter is set to 9999.
        /// If more crashevents occurred the newest are saved.
        /// </remarks>
        Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>Gets crash recorder events. Note that this operation might take some time.
        /// If you do not need all events the other operations provide filtering mechanics. But these only 'cut' the output dictionary entries and do not minimize fetch time (as we always fetch all events from the device crash recorders).</summary>
        /// <param name="numberOfEvents">Sets the number of events which are read from the ringbuffer with the first oldest event.</param>
        /// <param name="eventTypeSelection">Bitflags indicating the event types to be retrieved.</param>
        /// <param name="cancellationToken">A cancellation signal.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// A dictionary mapping the board to the associated events.
        /// </returns>
        /// <remarks>
        /// Crashrecords in an <see cref="ECrashRecordEventListGroup"/> object list are serially saved in a ringbuffer. On retrieval the count parameter sets the number of events which are read from the ringbuffer with the first oldest event.
        /// This same ringbuffer can also be read with the parameters timeStampStart and timeStampEnd. With these parameters the count parameter is set to 9999.
        /// If more crashevents occurred the newest are saved.
        /// </remarks>
        Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(uint numberOfEvents, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId = 0);

        /// <summary>Gets crash recorder events. Note that this operation might take some time.
        /// If you do not need all events the other operations provide filtering mechanics. But these only 'cut' the output dictionary entries and do not minimize fetch time (as we always fetch all events from the device crash recorders).</summary>
        /// <param name="timeIntervalStart">Beginning of time interval. Read ringbuffer with the parameters <paramref name="timeIntervalStart" /> and <paramref name="timeIntervalEnd" />. With these parameters the count parameter is set to 9999. If more crashevents occurred the newest are saved.</param>
        /// <param name="timeIntervalEnd">End of time interval.</param>
        /// <param name="eventTypeSelection">Bitflags indicating the event types to be retrieved.</param>
        /// <param name="cancellationToken">A cancellation signal.</param>
        /// <param name="callerId">The caller identifier.</param>
        /// <returns>
        /// A dictionary mapping the board to the associated events.
        /// </returns>
        /// <remarks>
        /// Crashrecords in an <see cref="ECrashRecordEventListGroup"/> object list are serially saved in a ringbuffer. On retrieval the count parameter sets the number of events which are read from the ringbuffer with the first oldest event.
        /// This same ringbuffer can also be read with the parameters timeStampStart and timeStampEnd. With these parameters the count parameter is set to 9999.
        /// If more crashevents occurred the newest are saved.
        /// </remarks>
        Dictionary<IBoard, IList<ICrashRecorderEvent>> GetEvents(DateTime timeIntervalStart, DateTime timeIntervalEnd, CrashRecorderEventTypeSelection eventTypeSelection, CancellationToken cancellationToken, byte callerId = 0);
    }
}
