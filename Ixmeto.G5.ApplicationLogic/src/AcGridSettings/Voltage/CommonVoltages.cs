/*
 * Nominal AC voltages in volts. VoltWideRange is zero, so a zero nominal voltage stands for the
 * wide-range setting rather than an actual voltage.
 */
namespace Ixmeto.G5.ApplicationLogic.AcGridSettings.Voltage
{
    public struct CommonVoltages
    {
        public const float Volt380 = 380.0f;

        public const float Volt400 = 400.0f;

        public const float Volt415 = 415.0f;

        public const float Volt440 = 440.0f;

        public const float Volt480 = 480.0f;

        public const float VoltWideRange = 0.0f;
    }
}
