using System;
using System.Collections.Generic;
using System.IO;

using Force.Crc32;

namespace Ixmeto.Common.Utilities.Checksum
{
    public static class Crc32Calculator
    {
        /// <summary>
        /// Calculates a CRC-32 from the version of all assemblies referenced within a package.
        /// </summary>
        /// <param name="versions">The versions of the referenced assemblies.</param>
        /// <returns>A <see cref="uint"/> representing the CRC-32 value calculated from the supplied versions information.</returns>
        /// <exception cref="ArgumentNullException"/>
        public static uint CalculateCrc32(List<Version> versions)
        {
            // Null is rejected, but an empty list is accepted and yields the CRC of zero bytes.
            if (versions == null)
            {
                throw new ArgumentNullException();
            }
            // calculate crc32
            using (var memoryStream = new MemoryStream(new byte[versions.Count * 4 * 4], 0, versions.Count * 4 * 4, true, true))
            {
                // Each version contributes four Int32 fields of four bytes each, filling the
                // buffer exactly.
                var versionBufferWriter = new BinaryWriter(memoryStream);

                foreach (var localVersion in versions)
                {
                    versionBufferWriter.Write(localVersion.Major);
                    versionBufferWriter.Write(localVersion.Minor);
                    versionBufferWriter.Write(localVersion.Build);
                    versionBufferWriter.Write(localVersion.Revision);
                }
                // GetBuffer returns the whole backing array, which here is exactly the bytes
                // written.
                return Crc32Algorithm.Compute(memoryStream.GetBuffer());
            }
        }

        /// <summary>
        /// Converts a unit32 CRC value to a formatted string divided in blocks of 3 digits.
        /// </summary>
        /// <param name="crc32">The unsigned int CRC.</param>
        /// <returns>The string in the format #.#.#.#</returns>
        public static string ConvertUint32CrcToFormattedString(uint crc32)
        {
            var crcString = string.Empty;

            // Splits the value into four groups from the top, dividing by 10^9, 10^6, 10^3 and 1.
            for (var j = 0; j < 4; j++)
            {
                var part = (uint)Math.Pow(10, 3 * (3 - j));
                var val = crc32 / part;
                crc32 -= (val * part);

                crcString += val;
                if (j < 3)
                {
                    crcString += ".";
                }
            }

            return crcString;
        }
    }
}
