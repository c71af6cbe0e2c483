namespace Ixmeto.G5.WebAPI.Controllers
{
    /// <summary>
    /// The incident runtime property handed to an incident controller (IncidentControllerBase).
    /// </summary>
    public class IncidentRuntime
    {
    }

    /// <summary>
    /// Incident REST methods that an incident controller implements itself.
    /// </summary>
    public interface IIncidentSpecializedRestInterface
    {
    }
}
