/*
 * Runs firmware updates on a connected system by streaming firmware files to loaders that come
 * from the factory. It can update every entry of a package or a single chosen firmware type.
 * Package runs build a list of manifest entries, log the new and installed package ids, then walk
 * the list in order. Each entry that is not marked SkipUpdate, or every entry when forcing, is
 * written, and one success flag is kept for the whole run. Single-type runs resolve one manifest
 * entry, from a package or from a loose file, and pass it to the same private write method. Every
 * public entry point throws ArgumentException when there is no connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base;
using Ixmeto.G5.ApplicationLogic.Base.Board;
using Ixmeto.G5.ApplicationLogic.Base.System;
using Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareLoader;
using Ixmeto.G5.Common;
using Ixmeto.G5.DeviceControl;
using Ixmeto.G5.Resources.Resources;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    /// <summary>
    /// Adds no fields of its own; the dependencies and the IsConnected flag come from
    /// DeviceFirmwareUpdate.
    /// </summary>
    public class SystemWideFirmwareUpdate : DeviceFirmwareUpdate, ISystemWideFirmwareUpdate
    {
				/// <summary>
				/// Only forwards the injected services to the base class, which exposes them to
				/// every method here.
				/// </summary>
				public SystemWideFirmwareUpdate(ISystem system, IG5ManifestUpdater g5ManifestUpdater, IFirmwareLoaderFactory firmwareLoaderFactory,
						IFirmwareUpdateRelatedEvents firmwareUpdateRelatedEvents, IFirmwarePackageIdHelper firmwarePackageIdHelper, IFirmwareUpdatePowerCycleInformation powerCycleInformation) 
            : base(system, g5ManifestUpdater, firmwareLoaderFactory, firmwareUpdateRelatedEvents, firmwarePackageIdHelper, powerCycleInformation)
        {
        }

        /// <summary>
        /// Builds the manifest list from the package file, logs it, then runs the shared package
        /// loop without cancellation. Returns false if any attempted entry's write reported
        /// failure.
        /// </summary>
        public async Task<bool> SystemFirmwareUpdateFromPackageAsync(string g5FirmwarePackageFilePath, bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress = null)
        {
            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }

            if (string.IsNullOrEmpty(g5FirmwarePackageFilePath))
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed + ". " + nameof(g5FirmwarePackageFilePath));
            }
            
            // The list is built from the package and the installed versions overview. If the
            // manifest updater is absent, the list is null and the shared loop throws
            // ArgumentNullException after the start has already been logged.
            List<FwUpdateManifestDto>? firmwareUpdateInformationList = G5ManifestUpdater?.CheckFirmwarePackageAndCreateUpdateInformation(g5FirmwarePackageFilePath, System?.FirmwareVersionsOverview);

            // Logging
            LogStartingSystemFirmwareUpdateFromPackage(firmwareUpdateInformationList, isForceUpdateChecked, g5FirmwarePackageFilePath);
            
            // Passing CancellationToken.None means this path never stops between entries.
            return await SystemFirmwareUpdateFromDeserializedPackageDataBaseAsync(firmwareUpdateInformationList, isForceUpdateChecked, firmwareOperationProgress,
                    CancellationToken.None).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Takes a manifest list the caller has already built and logs it without a package path.
        /// It then runs the shared loop with the caller's token.
        /// </summary>
        public async Task<bool> SystemFirmwareUpdateFromDeserializedPackageDataAsync(List<FwUpdateManifestDto> firmwareUpdateInformationList,
                bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress, CancellationToken cancellationToken = default)
        {
            // Logging
            LogStartingSystemFirmwareUpdateFromDeserializedPackage(firmwareUpdateInformationList, isForceUpdateChecked);
            
            return await SystemFirmwareUpdateFromDeserializedPackageDataBaseAsync(firmwareUpdateInformationList, isForceUpdateChecked, firmwareOperationProgress,
                    cancellationToken);
        }
        
        /// <summary>
        /// Shared loop for whole-package updates, processing entries in list order. A failed write
        /// clears the result but does not stop the loop, so later entries are still attempted.
        /// </summary>
        private async Task<bool> SystemFirmwareUpdateFromDeserializedPackageDataBaseAsync(List<FwUpdateManifestDto> firmwareUpdateInformationList,
                bool isForceUpdateChecked, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress, CancellationToken cancellationToken = default)
        {
            // Starts true and is only ever cleared, so the result is the AND of all attempted
            // writes. An empty or fully skipped list returns true.
            bool overallUpdateWasSuccessful = true;
            // One-based position among the entries that are written, used only in the status text.
            // Skipped entries do not advance it.
            int activeUpdateInformationCounter = 1;

            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }
            
            if (firmwareUpdateInformationList == null)
            {
                throw new ArgumentNullException(nameof(firmwareUpdateInformationList));
            }
            
            // Uses the same filter as inside the loop, materialised first so the status text can
            // show the total. The condition reduces to "not SkipUpdate, or force". Example: with
            // three entries, only the second marked skip, and force off, Count is 2.
            List<FwUpdateManifestDto> activeFirmwareUpdates = firmwareUpdateInformationList
                    .Where(updateInformation => !updateInformation.SkipUpdate || (updateInformation.SkipUpdate & isForceUpdateChecked))
                    .ToList();

            // Reported once before the first entry, even when every entry is then skipped.
            firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));

            FirmwareUpdateDataInformationChangedEventArgs? firmwareUpdateDataInformationChangedEventArgs = null;
            // Iterates the full list rather than activeFirmwareUpdates, so skipped entries still
            // get a log line.
            foreach (FwUpdateManifestDto updateInformation in firmwareUpdateInformationList)
            { 
                // Cancellation is checked only here, before an entry starts. A write already
                // running is not stopped, because the write method passes CancellationToken.None
                // to the loader. After cancellation, the remaining entries are passed over without
                // any work.
                if (!cancellationToken.IsCancellationRequested)
                {
                    BroadcastFirmwareType broadcastFirmwareType = ManifestEnumConverterHelper.ConvertToBroadcastFwType(updateInformation.FirmwareType, updateInformation.G5DeviceType);
                    string addInfoText = updateInformation.G5DeviceType.DeviceTypeName() + " - " + broadcastFirmwareType.FirmwareTypeName();
                    // In the three-entry example, the first entry reads "Firmware 1 of 2" and the
                    // third reads "Firmware 2 of 2". The skipped second entry is also built with
                    // "Firmware 2 of 2", but that text is only logged.
                    string updateDataChangedText = $"Update in Progress - Firmware {activeUpdateInformationCounter.ToString()} of {activeFirmwareUpdates.Count}: {addInfoText}";
                    
                    firmwareUpdateDataInformationChangedEventArgs = new FirmwareUpdateDataInformationChangedEventArgs(addInfoText, updateDataChangedText);
                    if (!updateInformation.SkipUpdate || (updateInformation.SkipUpdate & isForceUpdateChecked))
                    {
                        // A false result marks the whole run as failed. An exception from opening
                        // the file or from the loader is not caught here and ends the run.
                        if (!await FirmwareUpdateModuleBroadcastAsync(updateInformation, firmwareOperationProgress,
                                    firmwareUpdateDataInformationChangedEventArgs).ConfigureAwait(continueOnCapturedContext: false))
                        {
                            overallUpdateWasSuccessful = false;
                        }
                        activeUpdateInformationCounter += 1;
                    }
                    else
                    {
                        // Skipped entries raise no UpdateDataChanged event and report no progress;
                        // they only reach the log.
                        LogHelper?.LogSkippingFirmware(firmwareUpdateDataInformationChangedEventArgs.CurrentlyRunningFirmwareUpdateString);
                    } 
                }
            }

            // Checked once after the loop. On cancellation, the power-cycle check and the
            // completion logs do not run.
            if (cancellationToken.IsCancellationRequested)
            {
                // Uses the last status text built, which belongs to the last entry reached before
                // cancellation. It is null if cancellation came before the first entry.
                LogHelper?.LogFirmwareUpdateCancelled(firmwareUpdateDataInformationChangedEventArgs?.CurrentlyRunningFirmwareUpdateString);
            }
            else
            {
                // Evaluated on the full list together with the force flag. The result only adds an
                // extra log line and is not returned.
                bool powerCycleIsRequired = PowerCycleInformation.CheckIfPowerCycleIsRequired(firmwareUpdateInformationList, isForceUpdateChecked);

                if (overallUpdateWasSuccessful)
                {
                    LogHelper?.LogProgrammingFirmwareUpdateCompleted();
                }
                else
                {
                    LogHelper?.LogProgrammingFirmwareUpdateCompletedWithError();
                }

                if (powerCycleIsRequired)
                {
                    LogHelper?.LogWhenUpdateFinishedPowerCycleIsRequired();
                }
            }
            // A cancelled run still returns true unless an entry written before cancellation
            // failed.
            return overallUpdateWasSuccessful;
        }

        /// <summary>
        /// Extracts the single entry for one converter board firmware type from a package and
        /// writes it. Unlike the package loop and the loose-file path, this path ignores SkipUpdate
        /// and reports no Prepare progress, so a found entry is always written.
        /// </summary>
        public async Task<bool> SystemFirmwareUpdateSpecificTypeFromPackageAsync(ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress = null)
        {
            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }
            
            if (string.IsNullOrEmpty(g5FirmwarePackageFilePath))
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed + ". " + nameof(g5FirmwarePackageFilePath));
            }
            
            // Convert to BroadcastFirmwareType
            BroadcastFirmwareType broadcastFirmwareType = FirmwareTypeConverter.ConvertToBroadcastFirmwareType(converterBoardFirmwareType);
            
            // Logging
            FirmwareUpdateDataInformationChangedEventArgs firmwareUpdateArgs = new FirmwareUpdateDataInformationChangedEventArgs(broadcastFirmwareType.ToG5DeviceType().DeviceTypeName() + " - " + broadcastFirmwareType.FirmwareTypeName());

            // A null result, including when the manifest updater is absent, makes the write method
            // throw ArgumentNullException.
            FwUpdateManifestDto? specificBroadcastUpdateInformation = G5ManifestUpdater?.ExtractSpecificBroadcastFirmwareTypeFromPackage(converterBoardFirmwareType, g5FirmwarePackageFilePath, System?.FirmwareVersionsOverview);
            // The logged firmware type is derived again from the type's name and the converter
            // board device type, separately from broadcastFirmwareType above.
            LogHelper?.LogStartingFirmwareBroadcast(ManifestEnumConverterHelper.ConvertToBroadcastFwType(FirmwareTypeConverter.FirmwareTypeName(converterBoardFirmwareType), G5DeviceType.ConverterBoard), specificBroadcastUpdateInformation, g5FirmwarePackageFilePath);
            // No cancellation token is accepted, so the write either runs to completion or throws.
            return await FirmwareUpdateModuleBroadcastAsync(specificBroadcastUpdateInformation, firmwareOperationProgress, firmwareUpdateArgs).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Controller board counterpart of the converter board overload, with the same steps. It
        /// validates, maps the type, extracts one entry from the package, logs, and writes it
        /// regardless of SkipUpdate.
        /// </summary>
        public async Task<bool> SystemFirmwareUpdateSpecificTypeFromPackageAsync(ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress = null)
        {
            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }
            
            if (string.IsNullOrEmpty(g5FirmwarePackageFilePath))
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed + ". " + nameof(g5FirmwarePackageFilePath));
            }
            
            // Convert to BroadcastFirmwareType
            BroadcastFirmwareType broadcastFirmwareType = FirmwareTypeConverter.ConvertToBroadcastFirmwareType(controllerBoardFirmwareType);
            
            // Logging
            FirmwareUpdateDataInformationChangedEventArgs firmwareUpdateArgs = new FirmwareUpdateDataInformationChangedEventArgs(broadcastFirmwareType.ToG5DeviceType().DeviceTypeName() + " - " + broadcastFirmwareType.FirmwareTypeName());

            // A null entry makes the write method throw ArgumentNullException.
            FwUpdateManifestDto? specificBroadcastUpdateInformation = G5ManifestUpdater.ExtractSpecificBroadcastFirmwareTypeFromPackage(controllerBoardFirmwareType, g5FirmwarePackageFilePath, System?.FirmwareVersionsOverview);
            LogHelper?.LogStartingFirmwareBroadcast(ManifestEnumConverterHelper.ConvertToBroadcastFwType(FirmwareTypeConverter.FirmwareTypeName(controllerBoardFirmwareType), G5DeviceType.ControllerBoard), specificBroadcastUpdateInformation, g5FirmwarePackageFilePath);
            return await FirmwareUpdateModuleBroadcastAsync(specificBroadcastUpdateInformation, firmwareOperationProgress, firmwareUpdateArgs).ConfigureAwait(continueOnCapturedContext: false);
        }
        
        /// <summary>
        /// Writes one loose firmware file for the given broadcast type. The manifest entry is
        /// created from the file and the installed versions overview. A null entry throws here,
        /// before anything is logged or written.
        /// </summary>
        public async Task<bool> SystemFirmwareUpdateModuleBroadcastAsync(BroadcastFirmwareType broadcastFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress)
        {
            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }
            
            if (string.IsNullOrEmpty(firmwareFilePath))
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed + ". " + nameof(firmwareFilePath));
            }
            
            FwUpdateManifestDto? updateInformation = G5ManifestUpdater?.CreateG5UpdateInformation(firmwareFilePath, System?.FirmwareVersionsOverview, broadcastFirmwareType);
            if (updateInformation == null)
            {
                throw new ArgumentNullException(nameof(updateInformation));
            }
            
            // Logging
            FirmwareUpdateDataInformationChangedEventArgs firmwareUpdateArgs = new FirmwareUpdateDataInformationChangedEventArgs(broadcastFirmwareType.ToG5DeviceType().DeviceTypeName() + " - " + broadcastFirmwareType.FirmwareTypeName());
            
            LogHelper?.LogStartingFirmwareBroadcast(broadcastFirmwareType, updateInformation, firmwareFilePath);

            // This path has no force option, so an entry marked SkipUpdate is never written.
            if (!updateInformation.SkipUpdate)
            {
							// Prepare is reported only when a write follows, so a skipped file
							// sends no progress at all.
							firmwareOperationProgress?.Report(new FirmwareOperationProgress(0.0, FirmwareUpdateState.Prepare));
							return await FirmwareUpdateModuleBroadcastAsync(updateInformation, firmwareOperationProgress, firmwareUpdateArgs).ConfigureAwait(continueOnCapturedContext: false);
            }
            
            // Logs the skipped entry's device and firmware name; nothing is sent to the device.
            LogHelper?.LogSkippingFirmware(firmwareUpdateArgs.CurrentlyRunningFirmwareUpdateString);

            // A skipped file counts as success for the caller.
            return true;
        }
        
        /// <summary>
        /// Maps the converter board type to its broadcast type and delegates. The delegate repeats
        /// the connection and path checks.
        /// </summary>
        public async Task<bool> SystemFirmwareUpdateModuleBroadcastAsync(ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress)
        {
            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }
            
            if (string.IsNullOrEmpty(firmwareFilePath))
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed + ". " + nameof(firmwareFilePath));
            }
            
            // Convert to BroadcastFirmwareType
            BroadcastFirmwareType broadcastFirmwareType = FirmwareTypeConverter.ConvertToBroadcastFirmwareType(converterBoardFirmwareType);
            
            return await SystemFirmwareUpdateModuleBroadcastAsync(broadcastFirmwareType, firmwareFilePath, firmwareOperationProgress);
        }
        
        /// <summary>
        /// Controller board counterpart of the overload above; it delegates to the broadcast-type
        /// overload in the same way.
        /// </summary>
        public async Task<bool> SystemFirmwareUpdateModuleBroadcastAsync(ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFilePath, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress)
        {
            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }
            
            if (string.IsNullOrEmpty(firmwareFilePath))
            {
                throw new ArgumentException(StringResources.EmptyFilePathNotAllowed + ". " + nameof(firmwareFilePath));
            }
            
            // Convert to BroadcastFirmwareType
            BroadcastFirmwareType broadcastFirmwareType = FirmwareTypeConverter.ConvertToBroadcastFirmwareType(controllerBoardFirmwareType);
            
            return await SystemFirmwareUpdateModuleBroadcastAsync(broadcastFirmwareType, firmwareFilePath, firmwareOperationProgress).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Performs one write. It announces the entry through the update events and the log, then
        /// opens the firmware file read-only. The file is streamed to a loader created for the
        /// entry's loader type on the system's broadcast channel. Returns the loader's result.
        /// </summary>
        private async Task<bool> FirmwareUpdateModuleBroadcastAsync(FwUpdateManifestDto updateInformation, IProgress<IFirmwareOperationProgress>? firmwareOperationProgress, FirmwareUpdateDataInformationChangedEventArgs? firmwareUpdateDataInformationChangedEventArgs)
        {
            if (!IsConnected)
            {
                throw new ArgumentException(StringResources.EstablishConnectionRequired ?? "");
            }
            
            if (updateInformation == null)
            {
                throw new ArgumentNullException(nameof(updateInformation));
            }
            
            // Logging
            if (firmwareUpdateDataInformationChangedEventArgs != null)
            {
                // Every caller in this class passes non-null args, so the event, the loader-type
                // record and the log line happen for every write.
                FirmwareUpdateRelatedEvents.UpdateDataChanged(firmwareUpdateDataInformationChangedEventArgs.CurrentlyRunningFirmwareUpdateString,
                        firmwareUpdateDataInformationChangedEventArgs.AdditionalUpdateInformationText);
                // Records the loader type before the write starts, so it is already set if the
                // write fails or throws.
                FirmwareUpdateRelatedEvents.SetLastFirmwareLoaderUpdateType((BroadcastFirmwareType)updateInformation.FirmwareLoaderUpdateType);
                LogHelper?.LogProgrammingFirmware(firmwareUpdateDataInformationChangedEventArgs.CurrentlyRunningFirmwareUpdateString);
            }

            using FileStream fwFileStream = new FileStream(updateInformation.FirmwareFilePath, FileMode.Open, FileAccess.Read);
            // The same FirmwareLoaderUpdateType value picks both the recorded type and the loader.
            // The stream is disposed when the method returns, after the awaited write completes.
            return await(FirmwareLoaderFactory?.CreateFirmwareLoader(System?.FirmwareBroadcast, (BroadcastFirmwareType)updateInformation.FirmwareLoaderUpdateType)
                    .WriteFirmwareAsync(fwFileStream, CancellationToken.None, firmwareOperationProgress)).ConfigureAwait(continueOnCapturedContext: false);
        }


        /// <summary>
        /// Logs the start of a package run. It records the package id calculated from the new
        /// manifest list, the id derived from the installed versions, the package path, and
        /// per-entry details with the force flag.
        /// </summary>
        private void LogStartingSystemFirmwareUpdateFromPackage(List<FwUpdateManifestDto>? updateInformationList,
        bool isForceUpdateChecked, 
        string g5FirmwarePackageFilePath)
        {
            // The helper may be absent, in which case both ids are logged as null.
            string? firmwarePackageIdNew = FirmwarePackageIdHelper?.CalculateFirmwarePackageIdFromUpdateManifest(updateInformationList);
            string? firmwarePackageIdInstalled = FirmwarePackageIdHelper?.GetInstalledFirmwarePackageId(System?.FirmwareVersionsOverview);
            LogHelper?.LogStartingWholeSystemUpdate(firmwarePackageIdNew, firmwarePackageIdInstalled, 
                 g5FirmwarePackageFilePath);
            LogHelper?.LogWholeSystemDetailedInformation(isForceUpdateChecked, updateInformationList);
        }

        /// <summary>
        /// Same logging as the package-path variant, but without a file path, for lists built by
        /// the caller. The list is logged before the shared loop's null check runs.
        /// </summary>
        private void LogStartingSystemFirmwareUpdateFromDeserializedPackage(List<FwUpdateManifestDto> firmwareUpdateInformationList, bool isForceUpdateChecked)
        {
            string? firmwarePackageIdNew = FirmwarePackageIdHelper?.CalculateFirmwarePackageIdFromUpdateManifest(firmwareUpdateInformationList);
            string? firmwarePackageIdInstalled =FirmwarePackageIdHelper?.GetInstalledFirmwarePackageId(System?.FirmwareVersionsOverview);
            LogHelper?.LogStartingWholeSystemUpdate(firmwarePackageIdNew, firmwarePackageIdInstalled);
            LogHelper?.LogWholeSystemDetailedInformation(isForceUpdateChecked, firmwareUpdateInformationList);
        }

    }
}
