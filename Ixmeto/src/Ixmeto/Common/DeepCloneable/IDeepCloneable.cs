/*
 * Declares a copy operation that takes no pool and returns object, so callers cast the result.
 */
namespace Ixmeto.Common.DeepCloneable
{
	public interface IDeepCloneable
	{
		object DeepClone();
	}
}
