/*
 * String constants naming parameter kinds, each equal to its own name.
 */
using System.Xml.Serialization;

namespace Ixmeto.Common.DeviceControl.Models.Parameters
{
	public static class ParameterType
	{
		public const string Var = "Var";
		public const string Record = "Record";
		public const string Unknown = "Unknown";
	}
}
