/*
 * Produces the firmware package identifier as a formatted CRC32 string, either read from the
 * installed firmware or computed over the version values of a list of update manifest entries.
 */
using Ixmeto.Common.DeviceControl.ValueItems;
using Ixmeto.Common.Utilities.Checksum;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using logging = Ixmeto.Common.Logging;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
	public class FirmwarePackageIdHelper : IFirmwarePackageIdHelper
	{
		/// <summary>
		/// Taken from the assembly logger singleton when the instance is created.
		/// </summary>
		readonly logging.ILogging _logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;
		public FirmwarePackageIdHelper() { }
		public string GetInstalledFirmwarePackageId(IFirmwareVersionsOverview firmwareVersionsOverview)
		{
			uint? crcOfFirmwarePackage = null;

			try
			{
				// Reads the package id at index 0; a ValueItemException is logged and treated like
				// a missing id.
				crcOfFirmwarePackage = firmwareVersionsOverview?.GetFirmwarePackageId(0);
			}
			catch (ValueItemException ex)
			{
				_logger?.LogError(ex);
			}

			if (crcOfFirmwarePackage != null)
			{
				// A stored id of 0 is reported as inconsistent; any other value is formatted, with
				// null from the formatter becoming an empty string.
				return (crcOfFirmwarePackage == 0u) ? StringResources.Inconsistent : Crc32Calculator.ConvertUint32CrcToFormattedString(crcOfFirmwarePackage.Value) ?? "";
			}

			return StringResources.Inconsistent;
		}

		public string CalculateFirmwarePackageIdFromUpdateManifest(List<FwUpdateManifestDto> fwUpdateManifestDtos)
		{
			if (fwUpdateManifestDtos == null)
			{
				throw new ArgumentNullException(nameof(fwUpdateManifestDtos));
			}

			// Passes the Version of each entry, in list order, to the CRC32 calculator and formats
			// the resulting value.
			return Crc32Calculator.ConvertUint32CrcToFormattedString(Crc32Calculator.CalculateCrc32(fwUpdateManifestDtos.Select(i => i.Version).ToList()));
		}
	}
}
