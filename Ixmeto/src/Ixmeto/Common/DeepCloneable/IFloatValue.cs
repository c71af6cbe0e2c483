/*
 * Combines pool-based cloning with a float holder that raises ValueChanged.
 */
namespace Ixmeto.Common.DeepCloneable
{
	public interface IFloatValue : IObjectClone, IGenericValue<float>
	{
		float Value { get; set; }
	}
}
