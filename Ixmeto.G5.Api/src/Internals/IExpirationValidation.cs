using System;

namespace Ixmeto.G5.Api.Internals
{
	/// <summary>
	///     Interface for ExpirationValidation
	/// </summary>
	public interface IExpirationValidation
    {
		/// <summary>
		/// Validates expiration date
		/// </summary>
		/// <param name="expirationDate">expiration date</param>
		/// <returns>is valid?</returns>
        bool ValidateExpirationDate(DateTime expirationDate);
    }
}
