/*
 * Combines pool-based cloning with a string holder that raises ValueChanged.
 */
namespace Ixmeto.Common.DeepCloneable
{
	public interface IStringValue : IObjectClone, IGenericValue<string>
	{
		string Value { get; set; }
	}
}
