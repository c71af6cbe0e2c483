/*
 * Stores a duration as a number plus a unit and formats it for display in the largest unit that
 * fits, using localized format strings from Translator. Display goes no higher than hours, so
 * large values grow as hours. The static helpers convert values to and from milliseconds and also
 * handle Microsecond, which ToString does not support.
 */
using System;
using Ixmeto.Common.DeviceControl.Resources;

namespace Ixmeto.Common.DeviceControl.Models
{
    public class TimeValue
    {
        public TimeUnitType Type { get; set; }

        public double Value { get; set; }

        public TimeValue(double value, TimeUnitType type)
        {
            Value = value;
            Type = type;
        }

        public override string ToString()
        {
            // Formats the stored value on each call, so later changes to Value or Type are picked
            // up.
            return CalculateRecordTime(Value, Type);
        }

        private string CalculateRecordTime(double value, TimeUnitType type)
        {
            string output;

            switch (type)
            {
                case TimeUnitType.Millisecond:
                    output = CalculateRecordTimeAsMilliseconds(value);
                    break;
                case TimeUnitType.Second:
                    output = CalculateRecordTimeAsSeconds(value);
                    break;
                case TimeUnitType.Minute:
                    output = CalculateRecordTimeAsMinutes(value);
                    break;
                default:
                    // Microsecond and any other unit without a display branch end up here.
                    throw new ArgumentOutOfRangeException();
            }
            return output;
        }

        public static double ConvertToMilliseconds(double source, TimeUnitType timeUnitType)
        {
            double output;
            switch (timeUnitType)
            {
                case TimeUnitType.Minute:
                    // Example: 2 minutes becomes 2 * 60000 = 120000 ms.
                    output = source * (60 * 1000);
                    break;

                case TimeUnitType.Second:
                    output = source * 1000;
                    break;

                case TimeUnitType.Millisecond:
                    output = source;
                    break;

                case TimeUnitType.Microsecond:
                    // Example: 500 µs becomes 0.5 ms.
                    output = source / 1000;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return output;
        }

        public static double ConvertFromMilliseconds(double milliseconds, TimeUnitType timeUnitType)
        {
            double output;
            switch (timeUnitType)
            {
                case TimeUnitType.Minute:
                    // Example: 90000 ms becomes 1.5 minutes.
                    output = milliseconds / (60 * 1000);
                    break;

                case TimeUnitType.Second:
                    output = milliseconds / 1000;
                    break;

                case TimeUnitType.Millisecond:
                    output = milliseconds;
                    break;

                case TimeUnitType.Microsecond:
                    // Example: 0.25 ms becomes 250 µs.
                    output = milliseconds * 1000;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return output;
        }

        private string CalculateRecordTimeAsMilliseconds(double value)
        {
            // Bei Millisekunden >= als eine Stunde, Sekunden >= als eine Minute und Minuten >= 1 als in Stunden darstellen
            string result;
            // The thresholds are tested from largest to smallest, so each value lands in the first
            // band it reaches. Example: 5400000 ms is at least 3600000, so it is shown as 1.5
            // hours.
            if (value >= 1000 * 60 * 60)
            {
                result = string.Format(Translator.HoursValueFormat, value / (1000 * 60 * 60));
            }
            else if (value >= 1000 * 60)
            {
                result = string.Format(Translator.MinutesValueFormat, value / (1000 * 60));
            }
            else if (value >= 1000)
            {
                result = string.Format(Translator.SecondsValueFormat, value / 1000);
            }
            else
            {
                // Values below 1000 ms, including negative ones, stay in milliseconds.
                result = string.Format(Translator.MillisecondsValueFormat, value);
            }
            return result;
        }

        private string CalculateRecordTimeAsSeconds(double value)
        {
            // Bei Sekunden >= 1 als eine Stunde und Sekunden >= als eine Minute als Minuten darstellen
            string result;
            // Example: 90 s falls below 3600 but reaches 60, so it is shown as 1.5 minutes.
            if (value >= 60 * 60)
            {
                result = string.Format(Translator.HoursValueFormat, value / (60 * 60));
            }
            else if (value >= 60)
            {
                result = string.Format(Translator.MinutesValueFormat, value / 60);
            }
            else
            {
                result = string.Format(Translator.SecondsValueFormat, value);
            }
            return result;
        }

        private string CalculateRecordTimeAsMinutes(double value)
        {
            // Bei Minuten >= 1 als Stunde darstellen
            string result;
            // Example: 90 minutes is shown as 1.5 hours.
            if (value >= 60)
            {
                result = string.Format(Translator.HoursValueFormat, value / 60);
            }
            else
            {
                result = string.Format(Translator.MinutesValueFormat, value);
            }
            return result;
        }
    }
}
