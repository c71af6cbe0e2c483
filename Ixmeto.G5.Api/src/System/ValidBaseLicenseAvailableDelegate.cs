namespace Ixmeto.G5.Api.System
{
	/// <summary>
	///     Delegate for the Device License Menage events
	/// </summary>
	internal delegate void ValidBaseLicenseAvailableDelegate();
}
