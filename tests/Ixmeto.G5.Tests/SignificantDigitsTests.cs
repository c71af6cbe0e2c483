using System.Globalization;
using Ixmeto.Common.Functions;
using Ixmeto.G5.Common.SignificantFigures;
using Xunit;

namespace Ixmeto.G5.Tests
{
    public class SignificantDigitsTests
    {
        [Fact]
        public void DecimalPlacesFollowTheDeviceMaximum()
        {
            // a 1500 V / 60 A device, five significant digits at full scale
            Assert.Equal("F1", new VoltageSignificantDigits(1500f).FormatString);
            Assert.Equal("F3", new CurrentSignificantDigits(60f).FormatString);
            Assert.Equal(0.001f, new CurrentSignificantDigits(60f).Increment, 6);
            // 90 kW shown in kW; 25 Ohm shown in mOhm; 0.04 S shown in mS
            Assert.Equal("F3", new PowerSignificantDigits(60f, 1500f, new FloatPowerFunction(EPowerUnit.Watt, EPowerUnit.Kilowatt)).FormatString);
            Assert.Equal("F0", new ResistanceSignificantDigits(60f, 1500f, new FloatElectricResistanceFunction(EElectricResistanceUnit.Ohm, EElectricResistanceUnit.Milliohm)).FormatString);
            Assert.Equal("F3", new InternalConductanceSignificantDigits(60f, 1500f, new FloatScalarFunction(1000f)).FormatString);
            // below 1 the decimals grow up to the limit; an unknown maximum counts as one digit
            Assert.Equal(SignificantDigitsBase.MaximumDecimalPlaces, new VoltageSignificantDigits(0.0004f).DecimalPlaces);
            Assert.Equal("F4", new VoltageSignificantDigits(0f).FormatString);
        }

        [Fact]
        public void NegativeZeroLosesItsSign()
        {
            string formatted = (-0.004f).ToString(new VoltageSignificantDigits(100f).FormatString, CultureInfo.InvariantCulture);
            Assert.Equal("-0.00", formatted);
            Assert.Equal("0.00", SignificantDigitsBase.EliminateNegativeZero(formatted));
            Assert.Equal("-0.01", SignificantDigitsBase.EliminateNegativeZero("-0.01"));
            Assert.Equal("-", SignificantDigitsBase.EliminateNegativeZero("-"));
        }
    }
}
