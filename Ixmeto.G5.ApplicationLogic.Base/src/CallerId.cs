namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Caller ids of value item requests; PUBLIC is the default caller (0).
    /// </summary>
    public enum CallerId : byte
    {
        PUBLIC = 0,

        /// <summary>
        /// The G5 API's factory system and its services (009 G5FactorySystem).
        /// </summary>
        External = 1
    }

    /// <summary>
    /// Caller ids of the processes that use the application logic; Undefined is the default caller (0).
    /// </summary>
    public enum ProcessCallerId : byte
    {
        Undefined = 0
    }

    /// <summary>
    /// Constants of the application logic's own accesses through TopCon5Io.
    /// </summary>
    public static class TopCon5IoConstants
    {
        /// <summary>
        /// The caller id of the value items the application logic requests for itself; it shares the default caller.
        /// </summary>
        public const byte ApplicationLogicTopCon5IoCallerId = 0;
    }
}
