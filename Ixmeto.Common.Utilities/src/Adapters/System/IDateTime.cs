namespace Ixmeto.Common.Utilities.Adapters.System
{
    /// <summary>
    /// Lets tests supply a fixed current time instead of the machine's clock.
    /// </summary>
    public interface IDateTime
    {
        global::System.DateTime Now { get; }
    }
}
