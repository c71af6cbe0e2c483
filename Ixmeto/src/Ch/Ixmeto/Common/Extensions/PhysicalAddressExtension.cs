/*
 * Formats a PhysicalAddress as uppercase two-digit hex bytes joined by a caller-chosen separator,
 * e.g. bytes 00, 1A, 2B with ':' give "00:1A:2B".
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;

namespace Ch.Ixmeto.Common.Extensions {
    public static class PhysicalAddressExtension {
        public static String ToString(this PhysicalAddress physicalAddress, Char separator) {
            if (physicalAddress == null) {
                throw new ArgumentNullException("physicalAddress");
            }

            try {
                Byte[] addressBytes = physicalAddress.GetAddressBytes();
                StringBuilder hexString = new StringBuilder(string.Empty);

                // The separator goes only between bytes, so an address with no bytes yields an
                // empty string.
                for (int i = 0; i < addressBytes.Length; i++) {
                    hexString.Append(string.Format("{0:X2}", addressBytes[i]));
                    if (i != addressBytes.Length - 1) {
                        hexString.Append(separator);
                    }
                }

                return hexString.ToString();
            }
            catch (NullReferenceException)
              {
                // A NullReferenceException while formatting also ends in an empty string.
                return string.Empty;
            }
        }
    }
}
