using Ixmeto.G5.Common;

namespace Ixmeto.G5.Api.System
{
	/// <summary>
	///     Delegate for the Quadrant License Menage events
	/// </summary>
	internal delegate void ValidateQuadrantLicenseAvailableDelegate(QuadrantMode quadrantMode);
}
