/*
 * Extension methods that tell whether an address is IPv4 or IPv6 from its address family. A null
 * address gives false for both.
 */
using System.Net;
using System.Net.Sockets;

namespace Ixmeto.Common.Extensions
{
	public static class IPAddressExtension
	{
		public static bool IsIpAddressFormatIpv4(this IPAddress? ipAddress)
		{
			if (ipAddress is null)
				return (false);
			else
				return (ipAddress.AddressFamily == AddressFamily.InterNetwork);
		}
		public static bool IsIpAddressFormatIpv6(this IPAddress? ipAddress)
		{
			if (ipAddress is null)
				return (false);
			else
				return (ipAddress.AddressFamily == AddressFamily.InterNetworkV6);
		}
	}
}
