/*
 * Updates firmware on one device: its controller or converter boards from a single file or from a
 * package, or the whole device from a package. Each call is asynchronous and returns a bool, and
 * its force flag defaults to false. Events arrive through IFirmwareUpdateEventGeneration, and the
 * object must be disposed.
 */
using System;
using System.Threading.Tasks;
using Ixmeto.G5.ApplicationLogic.Base.Device;
using Ixmeto.G5.Common;

namespace Ixmeto.G5.ApplicationLogic.FirmwareUpdate.FirmwareUpdateManagement
{
    public interface IDeviceFirmwareUpdate : IFirmwareUpdateEventGeneration, IDisposable
    {
        // ControllerBoards
        Task<bool> UpdateFirmwareAsync(IDevice device, ControllerBoardFirmwareType controllerBoardFirmwareType, string firmwareFile, bool forceUpdate = false);
        Task<bool> UpdateAllControllerBoardFromPackageAsync(IDevice device, ControllerBoardFirmwareType controllerBoardFirmwareType, string g5FirmwarePackageFilePath, bool forceUpdate = false);
        // ConverterBoards
        Task<bool> UpdateFirmwareAsync(IDevice device, ConverterBoardFirmwareType converterBoardFirmwareType, string firmwareFile, bool forceUpdate = false);
        Task<bool> UpdateAllConverterBoardsFromPackageAsync(IDevice device, ConverterBoardFirmwareType converterBoardFirmwareType, string g5FirmwarePackageFilePath, bool forceUpdate = false);
        // The Whole Device
        Task<bool> UpdateFirmwareFromPackageAsync(IDevice device, string g5FirmwarePackageFilePath, bool forceUpdate = false);
    }
}
