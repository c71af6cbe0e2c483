using Ixmeto.Common.Task;

namespace Ixmeto.G5.WebAPI.Core.Interfaces {
    /// <summary>
    /// Provides data from streaming sources.
    ///
    /// Data polling is slower than value changes and  webapi has to push values to client. 
    ///
    /// </summary>
    public interface IValueProvider: IPeriodicTask
    {
        /// <summary>
        /// Allows the provider to push on changes or poll with its configured update interval
        /// </summary>
        bool PushOnChange { get; set; }
        /// <summary>
        /// Function re-initializes internal data objects (streamObjects) which are used to send data to clients.
        ///     
        /// Updated values can be views with GetModelValues from top-level caller.
        /// </summary>
        /// <returns>true if the TopCon device could be read out properly.</returns>
        bool UpdateValues();

        /// <summary>
        /// Start, StopUpdate and IsUpdateActive map directly onto the underlying periodic task.
        /// </summary>
        bool StartUpdate();
        bool StopUpdate();

        bool IsUpdateActive();

        /// <returns>tuple of Status and steamed values</returns>
        (bool, object) GetModelValues();
}
}
