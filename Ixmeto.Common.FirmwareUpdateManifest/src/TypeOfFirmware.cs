/*
 * Enumerations for firmware type, flash region and reboot mode, with explicit values starting at
 * 0; ManifestHelper.TryParseFwType maps manifest firmware names onto EnumFirmwareType ignoring
 * case.
 */
using System;

namespace Ixmeto.Common.FirmwareUpdateManifest
{
    [Serializable]
    public enum EnumFirmwareType
    {
        Unknown = 0,
        Dsp = 1,
        Bootloader = 2,
        Pld = 3,
        Fpga = 4,
        DspCpu1 = 5,
        DspCpu2 = 6,
        DabLut = 7,
        FirmwareDcDcFpga = 8
    }

    [Serializable]
    public enum EnumFlashRegion
    {
        Unknown = 0,
        Update = 1,
        Factory = 2,
        Bootloader = 3,
        Pld = 4
    }

    [Serializable]
    public enum EnumReboot
    {
        Skip = 0,
        Software = 1,
        Manual = 2
    }
}
