namespace Ixmeto.G5.Api.System
{
	/// <summary>
	///     Delegate for the device connection event.
	/// 
	///     If the connection state is available then the action can be requested,
	///     otherwise it will return <see cref="G5ApiResult.NoConnection" />.
	/// </summary>
	/// <param name="connected">
	///     If <c>true</c> the connection to the G5 device is available or
	///     <c>false</c> if a connection is no longer present.
	///     The device can become disconnected if there are connection problems or if the G5 device is
	///     screwed off from the remote control.
	/// </param>
	public delegate void G5ConnectionChangedDelegate(bool connected);
}
