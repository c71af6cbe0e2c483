/*
 * Two immutable descriptions of sequences stored on a device: a base type pairing a name with a
 * number, and a derived type that adds the UTC time the sequence was stored. Both override Equals
 * and GetHashCode so instances compare by content, not by reference. Equality demands the exact
 * same runtime type, so a base item never equals a derived item with the same name and number.
 */
using System;
using System.ComponentModel;
using Ixmeto.G5.WebAPI.Helper;

namespace Ixmeto.G5.WebAPI.Core.Models.FuncGen
{
    [Description("Describes one sequence stored on the device")]
    public class SequenceInfoItem : SequenceNumberNameItem
    {
        [Description("Time (UTC) when the sequence was stored on the device")]
        public DateTime TimeStamp
        {
            get;
        }

        public SequenceInfoItem(string name, uint number, DateTime timeStamp) : base(name, number)
        {
            TimeStamp = timeStamp;
        }

        /// <summary>
        /// The name and number check is left to the base class, and then timestamps are compared;
        /// DateTime.Equals compares ticks only, so the Kind is ignored.
        /// </summary>
        protected bool Equals(SequenceInfoItem other)
        {
            if (base.Equals(other))
            {
                return TimeStamp.Equals(other.TimeStamp);
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact-type check keeps equality symmetric when base and derived instances are
            // mixed.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SequenceInfoItem)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Name, Number, TimeStamp);
        }
    }

    public class SequenceNumberNameItem
    {
        [Description("Name of the sequence")]
        public string Name
        {
            get;
        }

        [Description("Sequence number")]
        public uint Number
        {
            get;
        }

        public SequenceNumberNameItem(string name, uint number)
        {
            Name = name;
            Number = number;
        }

        protected bool Equals(SequenceNumberNameItem other)
        {
            // Ordinal comparison is case-sensitive, and two null names count as equal.
            return string.Compare(Name, other.Name, StringComparison.Ordinal) == 0 &&
                   Number == other.Number;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((SequenceNumberNameItem)obj);
        }

        public override int GetHashCode()
        {
            // It hashes the same fields that equality compares, so equal items get equal hash
            // codes.
            return HashCode.Combine(Name, Number);
        }
    }
}
