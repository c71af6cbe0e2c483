/*
 * Declares a copy operation that receives an ObjectPool and returns object, so callers cast the
 * copy.
 */
namespace Ixmeto.Common.DeepCloneable
{
	public interface IObjectClone
	{
		object CloneStructure(ObjectPool pool);
	}
}
