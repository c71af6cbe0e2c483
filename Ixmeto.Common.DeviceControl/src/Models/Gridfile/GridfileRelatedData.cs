/*
 * Carries a grid file filter string, which starts empty, and a suffix, which stays null until set.
 */
namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
	using System;

	public class GridfileRelatedData
	{
		public GridfileRelatedData()
		{
			this.GridFileFilter = String.Empty;
		}
		public string GridFileFilter { get; set; }
		public string GridFileSuffix { get; set; }
	}
}
