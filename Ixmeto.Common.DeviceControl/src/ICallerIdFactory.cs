namespace Ixmeto.Common.DeviceControl
{
    /// <summary>
    /// The caller id factory is responsible for associating callers with caller ids.
    ///
    /// The caller ID purpose is to associate a caller with its caller functions in
    /// the device. So, a Common Device API caller determines a caller ID at
    /// registration to the Common Device API usually by the Common Device
    /// API core. With using the caller ID, two APIs can work each independently
    /// and simultaneously. 
    ///
    /// The factory ensures that the device does not respond to, for example,
    /// a query of the software version with the software version in
    /// another API having sent the request.
    /// </summary>
    public interface ICallerIdFactory
    {
        /// <summary>
        /// Assigns the given caller with a caller ID.
        /// If the caller owns already an ID, this ID will not change and is returned.
        /// </summary>
        /// <param name="callerName">the name of the caller</param>
        /// <returns>the assigned caller ID for the given caller</returns>
        byte RequestCallerId(string callerName);

        /// <summary>
        /// Returns the caller name of the given caller ID.
        /// </summary>
        /// <param name="callerId">the caller ID</param>
        /// <returns>the caller name</returns>
        string GetCallerName(byte callerId);

        /// <summary>
        /// Checks if the caller name is registered by the factory.
        /// </summary>
        /// <param name="callerName">The caller name</param>
        /// <returns>True, when the caller is registered</returns>
        bool IsCallerRegistered(string callerName);

        /// <summary>
        /// Checks if the caller ID is registered by the factory.
        /// </summary>
        /// <param name="callerId">The caller id</param>
        /// <returns>True, when the caller id is registered</returns>
        bool IsCallerIdRegistered(byte callerId);
    }
}
