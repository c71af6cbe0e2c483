/*
 * Combines pool-based cloning with a double holder that raises ValueChanged.
 */
namespace Ixmeto.Common.DeepCloneable
{
	public interface IDoubleValue : IObjectClone, IGenericValue<double>
	{
		double Value { get; set; }
	}
}
