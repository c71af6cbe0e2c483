/*
 * Turns a firmware package on disk into a list of per-component update descriptors for G5
 * controller and converter boards, sorted by OrderNr, and can mark entries to skip when the device
 * already reports the same version. Package-based entry points validate the path, deserialize the
 * manifest, and expand every firmware entry of every subboard into an FwUpdateManifestDto. Each
 * DTO's file is resolved under the first subdirectory of the package root. The device-aware path
 * then compares each DTO's version with the version read from the supplied
 * IFirmwareVersionsOverview. The Extract methods run that path and pick out one component by
 * firmware type.
 */
using Ixmeto.Common.DeviceControl;
using Ixmeto.Common.FirmwareUpdateManifest;
using Ixmeto.Common.FirmwareUpdateManifest.FwUpdate;
using Ixmeto.Common.Logging;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.Board.ConverterBoard;
using Ixmeto.G5.ApplicationLogic.Base.Board.ControllerBoard;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate
{
    /// <summary>
    /// Holds no per-call state beyond the logger and logging helper, so each package-based call
    /// re-reads the package from disk and re-reads device versions.
    /// </summary>
    public class G5ManifestUpdater : ManifestUpdater, IG5ManifestUpdater
    {
        #region Properties

        /// <summary>
        /// Assigned once in the constructor from Logger and used only to log which board component
        /// is being extracted from a package.
        /// </summary>
        private IFirmwareUpdateLoggingHelper LogHelper { get; }
        /// <summary>
        /// Assembly-wide logger; field initializers run before the constructor body, so it is
        /// already set when LogHelper wraps it.
        /// </summary>
        protected readonly ILogging Logger = TopControl5ApplicationLogicLogging.Instance.AssemblyLogger;

        #endregion

        #region Constructor

        public G5ManifestUpdater()
        {
            LogHelper = new FirmwareUpdateLoggingHelper(Logger);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The overview is checked before the path, so a call with both arguments invalid reports
        /// the null overview; the result is sorted by OrderNr with SkipUpdate set from device
        /// versions.
        /// </summary>
        public List<FwUpdateManifestDto> CheckFirmwarePackageAndCreateUpdateInformation(string g5PackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview)
        {
            if (firmwareVersionsOverview == null)
            {
                throw new ArgumentNullException(nameof(firmwareVersionsOverview));
            }

            CheckFilePathArgument(g5PackageFilePath);

            FwUpdateManifest deserializedFwUpdateManifestData = DeserializeAndValidateManifestUpdaterFirmwarePackage(g5PackageFilePath);

            // A null deserialization result is not returned but turned into an ArgumentException
            // carrying the package-deserialization message.
            if (deserializedFwUpdateManifestData != null)
            {
                return CreateG5UpdateInformation(deserializedFwUpdateManifestData, firmwareVersionsOverview);
            }
            else
            {
                throw new ArgumentException(StringResources.FirmwarePackageDeserializationError);
            }
        }

        /// <summary>
        /// Same parsing and sorting as the device-aware method but without any device comparison,
        /// so SkipUpdate is never assigned on these DTOs.
        /// </summary>
        public List<FwUpdateManifestDto> CheckFirmwarePackageAndCreateUpdateInformationFromManifest(string g5PackageFilePath)
        {
            CheckFilePathArgument(g5PackageFilePath);

            FwUpdateManifest deserializedFwUpdateManifestData = DeserializeAndValidateManifestUpdaterFirmwarePackage(
                g5PackageFilePath);

            if (deserializedFwUpdateManifestData != null)
            {
                List<FwUpdateManifestDto> manifestDtos = CreateUpdateInformationFromDeserializedData(deserializedFwUpdateManifestData);
                // An empty manifest yields an empty list, which passes this check and is returned
                // as is.
                if (manifestDtos == null)
                {
                    throw new ArgumentException(StringResources.CouldNotCreateUpdateInformation);
                }

                // sort firmware updates
                manifestDtos.Sort(FirmwareVersionSorter);

                return manifestDtos;
            }
            else
            {
                throw new ArgumentException(StringResources.FirmwarePackageDeserializationError);
            }
        }

        /// <summary>
        /// Builds one DTO for a standalone firmware file: device and firmware type come from the
        /// broadcast type, OrderNr is fixed at 1, Reboot is "manual", and Version is what the
        /// device currently reports, not a version taken from the file.
        /// </summary>
        public FwUpdateManifestDto CreateG5UpdateInformation(string firmwareFilePath, IFirmwareVersionsOverview firmwareVersionsOverview, BroadcastFirmwareType broadcastFirmwareType)
        {
            // Here the path is validated before the overview, the reverse of the package-based
            // method.
            CheckFilePathArgument(firmwareFilePath);

            if (firmwareVersionsOverview == null)
            {
                throw new ArgumentNullException(nameof(firmwareVersionsOverview));
            }

            return new FwUpdateManifestDto()
            {
                G5DeviceType = BroadcastFirmwareTypeConverter.ToG5DeviceType(broadcastFirmwareType),
                FirmwareFilePath = firmwareFilePath,
                FirmwareLoaderUpdateType = broadcastFirmwareType,
                FirmwareType = BroadcastFirmwareTypeConverter.ToEnumFirmwareType(broadcastFirmwareType),
                OrderNr = 1,
                Reboot = "manual",
                RequiredDspFwVersion = string.Empty,
                SkipUpdate = false,
                Version = GetG5FirmwareVersionsOnDevice(broadcastFirmwareType, firmwareVersionsOverview)
            };
        }

        /// <summary>
        /// Checks run null, then empty, then existence; a whitespace-only path passes the first two
        /// and fails only at File.Exists.
        /// </summary>
        private void CheckFilePathArgument(string g5PackageFilePath)
        {
            if (g5PackageFilePath == null)
            {
                throw new ArgumentNullException(nameof(g5PackageFilePath));
            }

            if (g5PackageFilePath.Length == 0)
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed, nameof(g5PackageFilePath));
            }

            if (!File.Exists(g5PackageFilePath))
            {
                throw new FileNotFoundException($"File path \"{g5PackageFilePath}\" not found.");
            }
        }

        /// <summary>
        /// Sorting happens before matching; matching only sets SkipUpdate on each entry, so the
        /// returned order is the OrderNr order.
        /// </summary>
        private List<FwUpdateManifestDto> CreateG5UpdateInformation(FwUpdateManifest deserializedFwUpdateManifestData, IFirmwareVersionsOverview firmwareVersionsOverview)
        {
            List<FwUpdateManifestDto> manifestDtos =
                CreateUpdateInformationFromDeserializedData(deserializedFwUpdateManifestData);

            if (manifestDtos == null)
            {
                throw new ArgumentException(StringResources.CouldNotCreateUpdateInformation);
            }

            // sort firmware updates
            manifestDtos.Sort(FirmwareVersionSorter);

            // update skip updates
            MatchG5DeviceFirmwareWithManifestData(manifestDtos, firmwareVersionsOverview);

            return manifestDtos;
        }

        /// <summary>
        /// Flattens the manifest into one DTO per firmware entry, in manifest order: two subboards
        /// with three and two firmware entries give five DTOs before sorting.
        /// </summary>
        private List<FwUpdateManifestDto> CreateUpdateInformationFromDeserializedData(FwUpdateManifest deserializedFwUpdateManifestData)
        {
            var fwUpdateManifestDtoList = new List<FwUpdateManifestDto>();

            foreach (SubboardType deserializedFwSubboardType in deserializedFwUpdateManifestData.SubboardType)
            {
                foreach (FirmwareType deserializedFwTypeInfo in deserializedFwSubboardType.FirmwareType)
                {
                    EnumFirmwareType parsedManifestFwType = ManifestHelper.TryParseFwType(deserializedFwTypeInfo);
                    // Although it depends only on the subboard, it is resolved per firmware entry,
                    // and a subboard name mapping to None aborts the whole conversion.
                    G5DeviceType g5DeviceType = deserializedFwSubboardType.Name.G5DeviceTypeEnum();

                    if (g5DeviceType == G5DeviceType.None)
                    {
                        // Thrown outside the try block, so it reaches the caller as
                        // ArgumentOutOfRangeException rather than being wrapped in
                        // FwUpdateException.
                        throw new ArgumentOutOfRangeException($"The firmwareTypeName {deserializedFwTypeInfo.Name} could not be parsed into an EnumFirmwareType.");
                    }

                    try
                    {
                        // Resolves the entry's relative path against the package root; a missing
                        // root or an empty relative path is turned into FwUpdateException by the
                        // catch below.
                        string fwFilePath = CreateFullFirmwareFilePath(deserializedFwUpdateManifestData.FolderRootPath,
                            deserializedFwTypeInfo.Path);

                        // RequiredDspFwVersion comes from the subboard, so all firmware entries of
                        // one subboard share it.
                        fwUpdateManifestDtoList.Add(new FwUpdateManifestDto()
                        {
                            RequiredDspFwVersion = deserializedFwSubboardType.RequiredDspFwVersion,
                            FirmwareType = parsedManifestFwType,
                            OrderNr = deserializedFwTypeInfo.OrderNr,
                            Reboot = deserializedFwTypeInfo.Reboot,
                            FirmwareFilePath = fwFilePath,
                            FirmwareLoaderUpdateType = MapFirmwareTypeToRelatedFirmwareLoaderUpdateType(g5DeviceType,
                                parsedManifestFwType),
                            FolderRootPath = deserializedFwUpdateManifestData.FolderRootPath,
                            G5DeviceType = g5DeviceType,
                            Version = ManifestHelper.CreateVersion(deserializedFwTypeInfo.FirmwareVersion)
                        });
                    }
                    catch (Exception ex)
                    {
                        // ArgumentException and its derived types, FormatException and
                        // DirectoryNotFoundException become FwUpdateException with the original as
                        // inner exception; anything else, such as the FileNotFoundException or the
                        // InvalidOperationException from CreateFullFirmwareFilePath, is rethrown
                        // unchanged with its stack trace kept.
                        if (ex is ArgumentNullException || ex is ArgumentOutOfRangeException ||
                            ex is ArgumentException || ex is FormatException ||
                            ex is DirectoryNotFoundException)
                        {
                            throw new FwUpdateException(StringResources.FirmwarePackageInvalidContent, ex);
                        }

                        throw;
                    }
                }
            }

            return fwUpdateManifestDtoList;
        }

        /// <summary>
        /// Runs the full device-aware package check, maps the converter type to its
        /// BroadcastFirmwareType, and returns the one matching DTO; Single throws
        /// InvalidOperationException when the package has none or several.
        /// </summary>
        public FwUpdateManifestDto ExtractSpecificBroadcastFirmwareTypeFromPackage(ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview)
        {
            // Path checks precede the overview check here; file existence is checked later inside
            // CheckFirmwarePackageAndCreateUpdateInformation.
            if (g5FirmwarePackageFilePath == null)
            {
                throw new ArgumentNullException(nameof(g5FirmwarePackageFilePath));
            }

            if (g5FirmwarePackageFilePath.Length == 0)
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed, nameof(g5FirmwarePackageFilePath));
            }

            if (firmwareVersionsOverview == null)
            {
                throw new ArgumentNullException(nameof(firmwareVersionsOverview));
            }

            // first check package
            List<FwUpdateManifestDto> availableFirmwareUpdates =
                CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, firmwareVersionsOverview);

            LogHelper?.LogExtractConverterBoardComponentFromPackage(converterBoardFirmwareType,
                g5FirmwarePackageFilePath);

            // Mapping of e.g. ConverterBoardFirmwareType.Cpu1 to BroadcastFirmwareType.ConverterBoardCpu1 (both available in firmware manifest)
            BroadcastFirmwareType broadcastFirmwareType =
                FirmwareTypeConverter.ConvertToBroadcastFirmwareType(converterBoardFirmwareType);

            // Each DTO's broadcast type is recomputed from FirmwareType and G5DeviceType, the same
            // conversion that set FirmwareLoaderUpdateType when the DTO was built.
            return availableFirmwareUpdates.Single(i =>
                i.FirmwareType.ConvertToBroadcastFwType(i.G5DeviceType) == broadcastFirmwareType);
        }

        /// <summary>
        /// Controller-board counterpart of the converter overload, with the same validation order
        /// and the same Single behaviour on zero or multiple matches.
        /// </summary>
        public FwUpdateManifestDto ExtractSpecificBroadcastFirmwareTypeFromPackage(ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview)
        {
            if (g5FirmwarePackageFilePath == null)
            {
                throw new ArgumentNullException(nameof(g5FirmwarePackageFilePath));
            }

            if (g5FirmwarePackageFilePath.Length == 0)
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed, nameof(g5FirmwarePackageFilePath));
            }

            if (firmwareVersionsOverview == null)
            {
                throw new ArgumentNullException(nameof(firmwareVersionsOverview));
            }

            // first check package
            List<FwUpdateManifestDto> availableFirmwareUpdates =
                CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, firmwareVersionsOverview);

            LogHelper?.LogExtractControllerBoardComponentFromPackage(controllerBoardFirmwareType,
                g5FirmwarePackageFilePath);

            // Mapping of e.g. ControllerBoardFirmwareType.Cpu to BroadcastFirmwareType.ControllerBoardCpu (both available in firmware manifest)
            BroadcastFirmwareType broadcastFirmwareType =
                FirmwareTypeConverter.ConvertToBroadcastFirmwareType(controllerBoardFirmwareType);

            return availableFirmwareUpdates.Single(i =>
                i.FirmwareType.ConvertToBroadcastFwType(i.G5DeviceType) == broadcastFirmwareType);
        }

        /// <summary>
        /// Unlike the broadcast-type overloads, this returns null when nothing matches and the
        /// first match in OrderNr order when several do; the DTO already carries SkipUpdate from
        /// the device comparison.
        /// </summary>
        public FwUpdateManifestDto ExtractSpecificUpdateInformation(IControllerBoard controllerBoard, ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview)
        {
            if (controllerBoard == null)
            {
                throw new ArgumentNullException(nameof(controllerBoard));
            }

            if (g5FirmwarePackageFilePath == null)
            {
                throw new ArgumentNullException(nameof(g5FirmwarePackageFilePath));
            }

            if (g5FirmwarePackageFilePath.Length == 0)
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed, nameof(g5FirmwarePackageFilePath));
            }

            if (firmwareVersionsOverview == null)
            {
                throw new ArgumentNullException(nameof(firmwareVersionsOverview));
            }

            // first check package
            List<FwUpdateManifestDto> availableFirmwareUpdates =
                CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, firmwareVersionsOverview);

            LogHelper?.LogExtractControllerBoardComponentFromPackage(controllerBoardFirmwareType,
                g5FirmwarePackageFilePath);

            // Filtering on the controller device type first keeps converter entries from matching
            // even if their firmware type converts to the same controller type.
            return availableFirmwareUpdates.Where(i => i.G5DeviceType == G5DeviceType.G5ControllerBoard).ToList()
                .FirstOrDefault(firmwareUpdate =>
                    firmwareUpdate.FirmwareType.ConvertToControllerBoardFirmwareType() ==
                    controllerBoardFirmwareType);
        }

        /// <summary>
        /// Converter-board counterpart: filters on G5ConverterBoard, compares via
        /// ConvertToConverterBoardFirmwareType, and returns null when no entry matches.
        /// </summary>
        public FwUpdateManifestDto ExtractSpecificUpdateInformation(IConverterBoard converterBoard, ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IFirmwareVersionsOverview firmwareVersionsOverview)
        {
            if (converterBoard == null)
            {
                throw new ArgumentNullException(nameof(converterBoard));
            }

            if (g5FirmwarePackageFilePath == null)
            {
                throw new ArgumentNullException(nameof(g5FirmwarePackageFilePath));
            }

            if (g5FirmwarePackageFilePath.Length == 0)
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed, nameof(g5FirmwarePackageFilePath));
            }

            if (firmwareVersionsOverview == null)
            {
                throw new ArgumentNullException(nameof(firmwareVersionsOverview));
            }

            // first check package
            List<FwUpdateManifestDto> availableFirmwareUpdates =
                CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, firmwareVersionsOverview);

            LogHelper?.LogExtractConverterBoardComponentFromPackage(converterBoardFirmwareType,
                g5FirmwarePackageFilePath);

            return availableFirmwareUpdates.Where(i => i.G5DeviceType == G5DeviceType.G5ConverterBoard).ToList()
                .FirstOrDefault(firmwareUpdate =>
                    firmwareUpdate.FirmwareType.ConvertToConverterBoardFirmwareType() ==
                    converterBoardFirmwareType);
        }

        /// <summary>
        /// The broadcast firmware type is returned boxed as object for FirmwareLoaderUpdateType; a
        /// None device type is rejected with NotSupportedException before conversion.
        /// </summary>
        private object MapFirmwareTypeToRelatedFirmwareLoaderUpdateType(G5DeviceType g5DeviceType, EnumFirmwareType firmwareType)
        {
            if (g5DeviceType == G5DeviceType.None)
            {
                throw new NotSupportedException($"Unknown TopCon5 DeviceType: \"{g5DeviceType}\"");
            }

            return firmwareType.ConvertToBroadcastFwType(g5DeviceType);
        }

        /// <summary>
        /// Joins the relative path onto the first subdirectory under the root, not onto the root
        /// itself: root "pkg" holding "pkg/fw" and relative path "cpu.bin" give "pkg/fw/cpu.bin".
        /// </summary>
        private string CreateFullFirmwareFilePath(string folderRootPath, string relativePathFirmwareFile)
        {
            if (!Directory.Exists(folderRootPath))
            {
                throw new DirectoryNotFoundException(StringResources.FolderNotFound + $" \"{folderRootPath}\"");
            }

            if (string.IsNullOrEmpty(relativePathFirmwareFile))
            {
                throw new ArgumentException(StringResources.RelativePathNotDefined +
                                             $" firmwareTypePath = {relativePathFirmwareFile}");
            }

            // First throws InvalidOperationException when the root has no subdirectories; with
            // several, the choice depends on the order GetDirectories returns.
            string fwFilePath = Path.Combine(Directory.GetDirectories(folderRootPath).First(),
                relativePathFirmwareFile);

            // The message shows only the relative path formatted into CouldNotFindPath; a null
            // resource is replaced by an empty format string.
            if (!File.Exists(fwFilePath))
            {
                throw new FileNotFoundException(StringResources.InvalidFirmwarePackage + ": "
                                                 + String.Format(StringResources.CouldNotFindPath ?? "",
                                                     relativePathFirmwareFile));
            }

            return fwFilePath;
        }

        /// <summary>
        /// Update the SkipUpdate property of all manifest dtos if the firmware version does match
        /// </summary>
        private void MatchG5DeviceFirmwareWithManifestData(List<FwUpdateManifestDto> fwUpdateManifestDtoList, IFirmwareVersionsOverview systemFirmwareVersionsOverview)
        {
            // Entries are handled independently, so one failed device read does not stop the rest.
            foreach (FwUpdateManifestDto fwUpdateManifestDto in fwUpdateManifestDtoList)
            {
                BroadcastFirmwareType broadcastFirmwareType = fwUpdateManifestDto.FirmwareType.ConvertToBroadcastFwType(fwUpdateManifestDto.G5DeviceType);

                Version systemFirmwareVersion = null;
                try
                {
                    // Any exception from the device read is logged and swallowed, leaving
                    // systemFirmwareVersion null.
                    systemFirmwareVersion = GetG5FirmwareVersionsOnDevice(broadcastFirmwareType, systemFirmwareVersionsOverview);
                }
                catch (Exception ex)
                {
                    Logger?.LogError(ex);
                }

                fwUpdateManifestDto.SkipUpdate = systemFirmwareVersion == fwUpdateManifestDto.Version;
            }
        }

        /// <summary>
        /// Reads the firmware version on the G5 device  of the selected core board
        /// to compare and skip an update if the versions are equal
        /// </summary>
        private Version GetG5FirmwareVersionsOnDevice(BroadcastFirmwareType broadcastFirmwareType, IFirmwareVersionsOverview firmwareVersionsOverview)
        {
            try
            {
                switch (broadcastFirmwareType)
                {
                    // controller
                    case BroadcastFirmwareType.ControllerBoardCpu:
                        // Only the controller CPU read passes an index derived from an enum value;
                        // every other read passes 0.
                        return firmwareVersionsOverview.GetControllerBoardFirmwareVersion(
                            (byte)G5.Common.ControllerBoardFirmwareType.Cpu);
                    case BroadcastFirmwareType.ControllerBoardFpga:
                        return firmwareVersionsOverview.GetControllerBoardFpgaFirmwareVersion(0);
                    case BroadcastFirmwareType.ControllerBoardBootLoader:
                        return firmwareVersionsOverview.GetControllerBoardBootLoaderVersion(0);
                    // converter
                    case BroadcastFirmwareType.ConverterBoardCpu1:
                        return firmwareVersionsOverview.GetConverterBoardFirmwareVersion(
                            (byte)ConverterBoardFirmwareType.Cpu1);
                    case BroadcastFirmwareType.ConverterBoardCpu2:
                        // The converter's second CPU is read with index 0, and the first CPU with
                        // the cast value of Cpu1 (also 0).
                        return firmwareVersionsOverview.GetConverterBoardFirmwareVersion(0);
                    case BroadcastFirmwareType.ConverterBoardFpga:
                        return firmwareVersionsOverview.GetConverterBoardFpgaFirmwareVersion(0);
                    case BroadcastFirmwareType.ConverterBoardBootLoader:
                        return firmwareVersionsOverview.GetConverterBoardBootLoaderVersion(0);
                    case BroadcastFirmwareType.ConverterBoardDabLut:
                        return firmwareVersionsOverview.GetConverterBoardDabLookupTableVersion(0);

                    default:
                        break;
                }
            }
            catch (Ixmeto.Common.DeviceControl.ValueItems.ValueItemException ex)
            {
                // Nothing there to load, lets just assume the current version as defined in the manifest
                // Version: "0.0.0.0"
                if ((int)ex.Result == 318)
                {
                    Logger?.LogError(ex);
                    return new Version(0, 0, 0, 0);
                }
                else
                {
                    throw;
                }
            }

            // Version: "0.0.0.0"
            var defaultValue = new Version(0, 0, 0, 0);
            Logger?.LogError(defaultValue.ToString());
            return defaultValue;
        }

        #endregion

        #region Comparers

        /// <summary>
        /// Compare the firmware update order, to prevent swapped boards
        /// avoid updating a controller board without an appropriately prepared converter board
        /// </summary>
        private int FirmwareVersionSorter(FwUpdateManifestDto x, FwUpdateManifestDto y)
        {
            // Comparison for List.Sort keyed on OrderNr: 1 versus 3 gives a negative result, so 1
            // comes first; if x lacks OrderNr the pair counts as equal, and if only y lacks one,
            // the boxed null makes CompareTo return 1, placing x after y.
            if (x.OrderNr != null)
            {
                return x.OrderNr.Value.CompareTo(y.OrderNr);
            }

            return 0;
        }

        #endregion
    }
}
