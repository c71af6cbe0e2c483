/*
 * Holds one incident record from the G5 device, which Newtonsoft.Json serializes under the
 * property names set in the attributes, and gives it value equality over all six properties. The
 * constructor gives every property a default, so a new instance has no null values. The Equals
 * overloads, the hash code and both operators all compare the same six values.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Ixmeto.G5.WebAPI.Core.Models
{
    [Description("Represents all inforrmation about an incident.")]
    public class Incident
    {
        /// <summary>
        /// Two newly constructed incidents compare equal, because every default is identical.
        /// </summary>
        public Incident()
        {
            Type = IncidentType.Error;
            Ticks = 0;
            Board ="Unknown";
            Number = 0;
            Message = "Unknown Error occured";
            Code = "0.0";
        }

        [JsonProperty("Type")]
        [Description("Error or Warning")]
        public IncidentType Type { get; set; }

        [JsonProperty("Ticks")]
        [Description("Time on which an incident occured in 'Ticks.'\n" +
                     "There are 1000 ticks in a millisecond, or 1 million ticks in a second.\n" +
                     "The value of this property represents the number microsecond ticks that have elapsed since \n" +
                     "0:00:00 UTC on January 1, 1970.")]
        public UInt64 Ticks { get; set; }

        [JsonProperty("Board")]
        [Description("Describes in which area of the G5 device the incident occured.")]
        public string Board { get; set; }

        [JsonProperty("Number")]
        [Description("Chronological numbering of the incidents.")]
        public int Number { get; set; }

        [JsonProperty("Code")]
        [Description("Incident code. This helps to find more detaild description and actions in the manual.")]
        public string Code { get; set; }

        [JsonProperty("Message")]
        [Description("Brief description of the incident.")]
        public string Message { get; set; }

        [Description("Describes the type of an incident")]
        public enum IncidentType
        {
            [Description("Incident is an error")]
            Error,
            [Description("Incident is a warning")]
            Warning
        }

        #region Equality members

        /// <summary>
        /// Strings are compared ordinally by string.Equals, so a difference in case makes two
        /// incidents unequal. A null other would throw on other.Type, so Equals(object) screens out
        /// null before calling this.
        /// </summary>
        protected bool Equals(Incident other)
        {
            return Type == other.Type && Ticks == other.Ticks && string.Equals(Board, other.Board) && Number == other.Number && string.Equals(Code, other.Code) && string.Equals(Message, other.Message);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring the exact same type means a subclass instance never equals a plain
            // Incident, even when all values match.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Incident)obj);
        }

        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs, and unchecked lets the int wrap on overflow
            // instead of throwing. Error is 0, so an Error incident starts from 0 and a Warning
            // from 1.
            unchecked
            {
                var hashCode = (int)Type;
                hashCode = (hashCode * 397) ^ Ticks.GetHashCode();
                // A null string adds 0, which matches Equals, where two nulls count as equal.
                hashCode = (hashCode * 397) ^ (Board != null ? Board.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Number;
                hashCode = (hashCode * 397) ^ (Code != null ? Code.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Message != null ? Message.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(Incident left, Incident right)
        {
            // The static object.Equals returns true for two nulls and false when only one is null.
            // Otherwise it calls the virtual Equals above.
            return Equals(left, right);
        }

        public static bool operator !=(Incident left, Incident right)
        {
            return !Equals(left, right);
        }

        #endregion

    }
}
