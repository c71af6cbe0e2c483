/*
 * Single-method contract for types that can be told to release.
 */
namespace Ch.Ixmeto.Common
{
	public interface IRelease
	{
		void Release();
	}
}
