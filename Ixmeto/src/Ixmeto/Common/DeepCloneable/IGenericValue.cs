/*
 * Declares a holder of a value of type V that raises ValueChanged; EventHandler carries no old or
 * new value, so handlers must read Value again.
 */
using System;
namespace Ixmeto.Common.DeepCloneable
{
	public interface IGenericValue<V>
	{
		V Value { get; set; }
		event EventHandler ValueChanged;
	}
}
