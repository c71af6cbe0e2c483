/*
 * Programs firmware onto the boards of a connected device. The public methods check the
 * connection, the device and the path, and then turn either a single firmware file or a firmware
 * package into a list of FwUpdateManifestDto entries. The controller-board routines keep only XGX
 * entries, and the converter-board routines keep only XGA entries. A full package update programs
 * the controller board first and touches the converter boards only after that succeeded. An entry
 * marked SkipUpdate is programmed only when the force flag is set, and a failed entry makes the
 * result false without stopping the remaining entries.
 */
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement.BoardUpdate;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
	/// <summary>
	/// IsConnected, G5ManifestUpdater, LogHelper and the single-board update helpers are not
	/// declared here and come through the base class; every public and private entry point first
	/// requires IsConnected to be true.
	/// </summary>
	public class DeviceFirmwareUpdate
		: SingleBoardFirmwareUpdate,
		  IDeviceFirmwareUpdate
	{
		public DeviceFirmwareUpdate(
			ISystem system,
			IG5ManifestUpdater g5ManifestUpdater,
			IFirmwareLoaderFactory firmwareLoaderFactory,
			IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents,
			IFirmwarePackageIdHelper firmwarePackageIdHelper,
			IFirmwareUpdatePowerCycleInformation powerCycleInformation)
			: base(
				  system,
				  g5ManifestUpdater,
				  firmwareLoaderFactory,
				  firmwareUpdateRelatedEvents,
				  firmwarePackageIdHelper,
				  powerCycleInformation)
		{ }

		#region public interface

		/// <summary>
		/// Builds one update entry for the controller board from a single firmware file, compared
		/// against the device's current versions, and returns false without programming anything
		/// when no entry results, including when G5ManifestUpdater is null.
		/// </summary>
		public async Task<bool> UpdateFirmwareAsync(
			IDevice device,
			ControllerBoardFirmwareType controllerBoardFirmwareType,
			string firmwareFilePath,
			bool forceUpdate = false)
		{
			// Checked before the arguments, so a disconnected caller gets ArgumentException even
			// when the device or path is also invalid.
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (string.IsNullOrEmpty(firmwareFilePath))
			{
				throw new ArgumentException($"{StringResources.EmptyFilePathNotAllowed}. {nameof(firmwareFilePath)}");
			}

			var updateInformationList = new List<FwUpdateManifestDto>();
			// The board firmware type becomes its name and then the manifest's broadcast type for
			// XGX, which is the device type the controller-board routine keeps; entries of any
			// other device type are dropped there.
			var updateInformation = G5ManifestUpdater?.CreateG5UpdateInformation(
				firmwareFilePath,
				device.FirmwareVersionsOverview,
				ManifestEnumConverterHelper.ConvertToBroadcastFwType(FirmwareTypeConverter.FirmwareTypeName(controllerBoardFirmwareType), G5DeviceType.XGX));
			// The entry is added before the null check; a null entry is harmless because the
			// method then returns false and never uses the list.
			updateInformationList.Add(updateInformation);

			if (updateInformation != null)
			{
				LogHelper?.LogStartingDeviceSingleUpdateForAllControllerBoards(firmwareFilePath, device, controllerBoardFirmwareType);

				return await UpdateAllControllerBoardFirmwareTypesAsync(device, updateInformationList, forceUpdate)
					.ConfigureAwait(false);
			}

			return false;
		}

		public async Task<bool> UpdateAllControllerBoardFromPackageAsync(
			IDevice device,
			ControllerBoardFirmwareType controllerBoardFirmwareType,
			string g5FirmwarePackageFilePath,
			bool forceUpdate = false)
		{
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (string.IsNullOrEmpty(g5FirmwarePackageFilePath))
			{
				throw new ArgumentException($"{StringResources.EmptyFilePathNotAllowed}. {nameof(g5FirmwarePackageFilePath)}");
			}

			// If G5ManifestUpdater is null, the ?. short-circuits the whole chain to null and the
			// controller routine throws ArgumentNullException. Otherwise only XGX entries whose
			// firmware type maps back to the requested type remain, and an empty result ends as
			// true whether or not the update is forced.
			var updateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, device.FirmwareVersionsOverview)
				.Where(i => i.G5DeviceType == G5DeviceType.XGX)
				.Where(info => ManifestEnumConverterHelper.ConvertToControllerBoardFirmwareType(info.FirmwareType) == controllerBoardFirmwareType)
				.ToList();

			LogHelper?.LogStartingDeviceSingleUpdateForAllControllerBoardsFromPackage(g5FirmwarePackageFilePath, device, controllerBoardFirmwareType);

			var successOfUpdateAll = await UpdateAllControllerBoardFirmwareTypesAsync(device, updateInformationList, forceUpdate).ConfigureAwait(false);

			if (successOfUpdateAll)
			{
				LogHelper?.LogProgrammingFirmwareUpdateCompleted();
			}
			else
			{
				LogHelper?.LogProgrammingFirmwareUpdateCompletedWithError();
			}

			return successOfUpdateAll;
		}

		/// <summary>
		/// Converter-board counterpart of the single-file update: the entry is typed for XGA and,
		/// once created, is applied to every converter board the device reports.
		/// </summary>
		public async Task<bool> UpdateFirmwareAsync(
			IDevice device,
			ConverterBoardFirmwareType converterBoardFirmwareType,
			string firmwareFilePath,
			bool forceUpdate = false)
		{
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (string.IsNullOrEmpty(firmwareFilePath))
			{
				throw new ArgumentException($"{StringResources.EmptyFilePathNotAllowed}. {nameof(firmwareFilePath)}");
			}

			var updateInformationList = new List<FwUpdateManifestDto>();
			var updateInformation = G5ManifestUpdater?.CreateG5UpdateInformation(
				firmwareFilePath,
				device.FirmwareVersionsOverview,
				ManifestEnumConverterHelper.ConvertToBroadcastFwType(FirmwareTypeConverter.FirmwareTypeName(converterBoardFirmwareType), G5DeviceType.XGA));
			updateInformationList.Add(updateInformation);

			if (updateInformation != null)
			{
				LogHelper?.LogStartingDeviceSingleUpdateForAllConverterBoards(firmwareFilePath, device, converterBoardFirmwareType);

				return await UpdateAllConverterBoardsFirmwareTypesAsync(device, updateInformationList, forceUpdate)
					.ConfigureAwait(false);
			}

			return false;
		}

		public async Task<bool> UpdateAllConverterBoardsFromPackageAsync(
			IDevice device,
			ConverterBoardFirmwareType converterBoardFirmwareType,
			string g5FirmwarePackageFilePath,
			bool forceUpdate = false)
		{
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (string.IsNullOrEmpty(g5FirmwarePackageFilePath))
			{
				throw new ArgumentException($"{StringResources.EmptyFilePathNotAllowed}. {nameof(g5FirmwarePackageFilePath)}");
			}

			IEnumerable<FwUpdateManifestDto> updateInformationList = new List<FwUpdateManifestDto>();

			// With a version overview, entries are compared against the device's installed
			// versions; without one, they are built from the package manifest alone.
			if (device?.FirmwareVersionsOverview != null)
			{
				updateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, device.FirmwareVersionsOverview)
					.Where(i => i.G5DeviceType == G5DeviceType.XGA);
			}
			else
			{
				updateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformationFromManifest(g5FirmwarePackageFilePath)
					.Where(i => i.G5DeviceType == G5DeviceType.XGA);
			}

			// A null list here means G5ManifestUpdater was null, because the ?. short-circuits the
			// following Where as well.
			if (updateInformationList != null)
			{
				// Keeps only entries whose manifest firmware type converts to the requested
				// converter firmware type; every other XGA entry in the package is ignored.
				var filteredInformationList = updateInformationList
					.Where(info => ManifestEnumConverterHelper.ConvertToConverterBoardFirmwareType(info.FirmwareType) == converterBoardFirmwareType)
					.ToList();

				LogHelper?.LogStartingDeviceSingleUpdateForAllConverterBoardsFromPackage(g5FirmwarePackageFilePath, device, converterBoardFirmwareType);

				var successOfUpdateAll = await UpdateAllConverterBoardsFirmwareTypesAsync(device, filteredInformationList, forceUpdate).ConfigureAwait(false);

				if (successOfUpdateAll)
				{
					LogHelper?.LogProgrammingFirmwareUpdateCompleted();
				}
				else
				{
					LogHelper?.LogProgrammingFirmwareUpdateCompletedWithError();
				}

				return successOfUpdateAll;
			}
			else
			{
				throw new ArgumentNullException("updateInformationList");
			}
		}

		/// <summary>
		/// Updates every board type found in the package, controller board first, then converter
		/// boards.
		/// </summary>
		public async Task<bool> UpdateFirmwareFromPackageAsync(
			IDevice device,
			string g5FirmwarePackageFilePath,
			bool forceUpdate = false)
		{
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (string.IsNullOrEmpty(g5FirmwarePackageFilePath))
			{
				throw new ArgumentException($"{StringResources.EmptyFilePathNotAllowed}. {nameof(g5FirmwarePackageFilePath)}");
			}
			// Entries are compared against the system-wide version overview rather than the
			// device's own.
			List<FwUpdateManifestDto> fwUpdateManifestDtos = G5ManifestUpdater.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, System.FirmwareVersionsOverview);

			LogHelper?.LogStartingDeviceUpdateAllAvailableBoards(g5FirmwarePackageFilePath, device);

			return await UpdateAllBoardsOnDeviceAsync(device, fwUpdateManifestDtos, forceUpdate).ConfigureAwait(false);
		}
		#endregion

		#region private methods

		/// <summary>
		/// Repeats the argument checks because it can be reached without the public wrappers'
		/// validation.
		/// </summary>
		private async Task<bool> UpdateAllBoardsOnDeviceAsync(
			IDevice device,
			List<FwUpdateManifestDto> updateInformationList,
			bool forceUpdate = false)
		{
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (updateInformationList is null)
			{
				throw new ArgumentNullException(nameof(updateInformationList));
			}

			var overAllFirmwareUpdateWasSuccessful = false;

			// When not forced and every entry is marked SkipUpdate, or the list is empty, neither
			// board routine runs.
			if (ReturnSuccessWhenAllUpdatesAreBeingSkipped(forceUpdate, updateInformationList))
			{
				LogHelper?.LogSkippingAllFirmwareUpdates();
			}
			else
			{
				// A failing controller-board update leaves the converter boards untouched, because
				// the converter step runs only on success.
				overAllFirmwareUpdateWasSuccessful = await UpdateAllControllerBoardFirmwareTypesAsync(device, updateInformationList, forceUpdate);
				if (overAllFirmwareUpdateWasSuccessful)
				{
					overAllFirmwareUpdateWasSuccessful = await UpdateAllConverterBoardsFirmwareTypesAsync(device, updateInformationList, forceUpdate);
				}
			}

			if (overAllFirmwareUpdateWasSuccessful)
			{
				LogHelper?.LogProgrammingFirmwareUpdateCompleted();
			}
			else
			{
				LogHelper?.LogProgrammingFirmwareUpdateCompletedWithError();
			}

			return overAllFirmwareUpdateWasSuccessful;
		}
		/// <summary>
		/// Filters to XGX entries and programs the device's single controller board with each of
		/// them; an empty or fully skipped list returns true without contacting the board.
		/// </summary>
		private async Task<bool> UpdateAllControllerBoardFirmwareTypesAsync(
			IDevice device,
			List<FwUpdateManifestDto> updateInformationList,
			bool isForceUpdateChecked = false)
		{
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (updateInformationList is null)
			{
				throw new ArgumentNullException(nameof(updateInformationList));
			}

			var controllerBoard = device.GetControllerBoard();
			var controllerBoardUpdateInformationList = updateInformationList
				.Where(i => i.G5DeviceType == G5DeviceType.XGX)
				.ToList();

			if (ReturnSuccessWhenAllUpdatesAreBeingSkipped(isForceUpdateChecked, controllerBoardUpdateInformationList))
			{
				LogHelper?.LogSkippingAllFirmwareUpdates();
				return true;
			}

			return await UpdateControllerBoardUpdateInformationList(isForceUpdateChecked, controllerBoardUpdateInformationList, controllerBoard);
		}

		/// <summary>
		/// Walks the entries in list order and, for each one that is not skipped, programs one
		/// controller firmware type from its file path; an empty list returns true.
		/// </summary>
		private async Task<bool> UpdateControllerBoardUpdateInformationList(bool isForceUpdateChecked, List<FwUpdateManifestDto> controllerBoardUpdateInformationList, IControllerBoard controllerBoard)
		{
			bool overallUpdateWasSuccessful = true;
			foreach (var updateInformation in controllerBoardUpdateInformationList)
			{
				// Equivalent to !SkipUpdate || isForceUpdateChecked: for example, SkipUpdate true
				// with force false is passed over, and SkipUpdate true with force true is
				// programmed.
				if (!updateInformation.SkipUpdate || (updateInformation.SkipUpdate & isForceUpdateChecked))
				{
					var message = updateInformation.G5DeviceType.DeviceTypeName() + " - " + FirmwareTypeConverter.FirmwareTypeName(ManifestEnumConverterHelper.ConvertToControllerBoardFirmwareType(updateInformation.FirmwareType));

					LogHelper?.LogProgrammingFirmware(message);

					// The NoLog variant is used because progress is already logged just above,
					// once per entry.
					var singleUpdateWasSuccess = await SingleControllerBoardFirmwareUpdate.SingleSelectionControllerBoardUpdateNoLogAsync(
						controllerBoard,
						ManifestEnumConverterHelper.ConvertToControllerBoardFirmwareType(updateInformation.FirmwareType),
						updateInformation.FirmwareFilePath);

					// A failure only clears the flag; later entries are still programmed, so one
					// bad file does not stop the rest.
					if (!singleUpdateWasSuccess)
					{
						overallUpdateWasSuccessful = false;
					}
				}
			}

			return overallUpdateWasSuccessful;
		}

		/// <summary>
		/// A forced update never counts as all skipped. Otherwise All returns true when every entry
		/// has SkipUpdate set, and also for an empty list: for example, [skip, skip] gives true,
		/// [skip, no-skip] gives false, and [] gives true.
		/// </summary>
		protected internal bool ReturnSuccessWhenAllUpdatesAreBeingSkipped(bool isForceUpdateChecked, List<FwUpdateManifestDto> controllerBoardUpdateInformationList)
		{
			bool allUpdatesAreBeingSkipped = false;
			if (!isForceUpdateChecked)
			{
				allUpdatesAreBeingSkipped = controllerBoardUpdateInformationList.All(i => i.SkipUpdate);
			}

			return allUpdatesAreBeingSkipped;
		}

		/// <summary>
		/// Filters to XGA entries and applies them to all converter boards that the device returns.
		/// </summary>
		private async Task<bool> UpdateAllConverterBoardsFirmwareTypesAsync(
			IDevice device,
			List<FwUpdateManifestDto> updateInformationList,
			bool isForceUpdateChecked)
		{
			if (!IsConnected)
			{
				throw new ArgumentException(StringResources.EstablishConnectionRequired);
			}
			if (device is null)
			{
				throw new ArgumentNullException(nameof(device));
			}
			if (updateInformationList is null)
			{
				throw new ArgumentNullException(nameof(updateInformationList));
			}

			var converterBoards = device.GetConverterBoards();
			var converterBoardUpdateInformationList = updateInformationList.Where(i => i.G5DeviceType == G5DeviceType.XGA).ToList();

			if (ReturnSuccessWhenAllUpdatesAreBeingSkipped(isForceUpdateChecked, converterBoardUpdateInformationList))
			{
				LogHelper?.LogSkippingAllFirmwareUpdates();
				return true;
			}
			return await UpdateConverterBoardUpdateInformationList(isForceUpdateChecked, converterBoards, converterBoardUpdateInformationList);
		}

		/// <summary>
		/// Every non-skipped entry is applied to every converter board, board by board: two boards
		/// and three entries give six single updates and six progress log lines, and any one
		/// failure makes the result false.
		/// </summary>
		private async Task<bool> UpdateConverterBoardUpdateInformationList(bool isForceUpdateChecked, IList<IConverterBoard> converterBoards, List<FwUpdateManifestDto> converterBoardUpdateInformationList)
		{
			bool overallUpdateWasSuccessful = true;
			foreach (var converterBoard in converterBoards)
			{
				foreach (var updateInformation in converterBoardUpdateInformationList)
				{
					if (!updateInformation.SkipUpdate || (updateInformation.SkipUpdate & isForceUpdateChecked))
					{
						var message = updateInformation.G5DeviceType.DeviceTypeName() + " - " + FirmwareTypeConverter.FirmwareTypeName(ManifestEnumConverterHelper.ConvertToConverterBoardFirmwareType(updateInformation.FirmwareType));

						LogHelper?.LogProgrammingFirmware(message);

						var singleUpdateWasSuccess = await SingleConverterBoardFirmwareUpdate.SingleSelectionConverterBoardUpdateNoLogAsync(
							converterBoard,
							ManifestEnumConverterHelper.ConvertToConverterBoardFirmwareType(updateInformation.FirmwareType),
							updateInformation.FirmwareFilePath);

						if (!singleUpdateWasSuccess)
						{
							overallUpdateWasSuccessful = false;
						}
					}
				}
			}

			return overallUpdateWasSuccessful;
		}
		#endregion
	}
}
