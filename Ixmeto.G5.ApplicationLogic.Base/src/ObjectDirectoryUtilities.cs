namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Values shared by the object directory accesses of the application logic.
    /// </summary>
    public static class ObjectDirectoryUtilities
    {
        /// <summary>
        /// The caller id given when no particular caller is named (the default of every callerId parameter).
        /// </summary>
        public const byte ObjectIdNotUsed = 0;
    }
}
