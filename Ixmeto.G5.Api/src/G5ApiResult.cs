using System;

namespace Ixmeto.G5.Api
{
	/// <summary>
	///     Represents a result value returned over the G5 Api.
	/// </summary>
	[Serializable]
	public enum G5ApiResult
	{
		/// <summary>
		///     An internal error returned by the setter of the setting or command.
		/// </summary>
		InternalError = 1,

		/// <summary>
		///     There is no device available to handle the request.
		/// </summary>
		NoConnection,

		/// <summary>
		///     Thrown when a setting or command is not supported by the device.
		/// </summary>
		ObjectNotSupported,

		/// <summary>
		///     Thrown when the provided value is out of supported range.
		/// </summary>
		ValueOutOfRange,

		/// <summary>
		///     Access to a setting or command has been denied.
		/// </summary>
		AccessDenied,

		/// <summary>
		/// Returned in <see cref="Ixmeto.G5.Api.System.G5ConnectionChangedDelegate"/> when License is not Valid
		/// </summary>
		InvalidLicense,

		/// <summary>
		/// Returned when there is insufficient memory available to upload the device data.
		/// </summary>
		InsufficientMemory,

		/// <summary>
		/// Returned when an argument or file type is not valid for the operation.
		/// </summary>
		InvalidArgument,

		/// <summary>
		/// No PGx configured/active.
		/// </summary>
		NoActiveInterface,

		/// <summary>
		/// Device stops working because expiration date of license seal exceeded 
		/// </summary>
		ExpirationDateExceeded
	}
}
