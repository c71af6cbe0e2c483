/*
 * Combines pool-based cloning with a bool holder that raises ValueChanged; the redeclared Value
 * has the inherited type, so one class property can serve both.
 */
namespace Ixmeto.Common.DeepCloneable
{
	public interface IBoolValue : IObjectClone, IGenericValue<bool>
	{
		bool Value { get; set; }
	}
}
