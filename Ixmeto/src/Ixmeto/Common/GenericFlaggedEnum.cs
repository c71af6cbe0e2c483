using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixmeto.Common
{
    /// <summary>
    /// This class provides the ability of converting an enum type in an flagable object list. 
    /// It is defined as an Bit array internal, like a register to the single bits. 
    /// The naming of the bits are defined in the enum itself. 
    /// think of an enum declarion as following. MyBit0 = 0x1, MyBit1 = 0x2, MyBit2 = 0x4
    /// The 32nd entry can not be used because we need to manage negative numbers.
    ///
    /// How to use:
    /// create an enum of type: enum eMyFlagList { MyBit0 = 1 .. , MyBit30 = 0x40000000 };
    /// GenericFlaggedEnum<eMyFlagList> myVal = new GenericFlaggedEnum<eMyFlagList>(eMyFlagList.MyBit0); // set the first bit, means 0x1 set is all other are deleted.
    /// GenericFlaggedEnum<eMyFlagList> myVal = new GenericFlaggedEnum<eMyFlagList>(); // all are NOT SET
    /// myVal.Clear() // all bits are NOT SET
    /// myVal.Clear(eMyFlagList.MyBit0) // delete the bit
    /// myVal.Clear(eMyFlagList.MyBit0 | eMyFlagList.MyBit1) deletes all setbit thats included by in the given list.
    /// myVal.Set() // all given bits are set
    /// myVal.Set(eMyFlagList.MyBit0) // the bit0 is set additionally. 
    /// myVal.Set(eMyFlagList.MyBit0 | eMyFlagList.MyBit1) // sets all given bits. 
    /// myVal.IsSet(...) // to recognice it.
    /// </summary>
    /// <typeparam name="Enumeration"></typeparam>
    public class GenericFlaggedEnum<Enumeration>
    {
        /// <summary>
        /// Each bit of this value stands for one enum member whose value is a single bit. Bits that
        /// no member names can still be held here through Set(uint) and SetRegisterValue.
        /// </summary>
        uint _register; // _register is the uint register containing the register value to the corresponding bit in the enumeration list

        /// <summary>
        /// default constructor. Clears all bits.
        /// </summary>
        public GenericFlaggedEnum()
        {
            Clear();
        }

        /// <summary>
        /// constructor, calls the Set() method to set the given enumeration value.
        /// </summary>
        /// <param name="flag"></param>
        public GenericFlaggedEnum(Enumeration flag)
        {
            Clear();
            Set(flag);
        }

        /// <summary>
        /// function name, Clear(), Clear all given bits.
        /// </summary>
        /// <returns>si_State</returns>
        public Enumeration Clear()
        {
            _register = ClearAll; // reset all bits to 0
            return State;
        }

        /// <summary>
        /// function name, Clear(), Clear all items given by value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>si_State</returns>
        public Enumeration Clear(Enumeration value)
        {
            uint mask = Convert.ToUInt32(value); // mask of the bits to clear
            // Bits that no enum member names are dropped along with the cleared ones. Example:
            // members 1, 2 and 4, register 0x9, Clear(2) gives 0x9 & (0x7 & ~0x2) = 0x9 & 0x5 =
            // 0x1.
            uint fInverseMask = SetAll & ~mask; // all known bits except the ones to clear
            _register = _register & fInverseMask; // keep only the remaining bits
            return State;
        }

        /// <summary>
        /// function name, set(). Set all bits.
        /// </summary>
        /// <returns>si_State</returns>
        public Enumeration Set()
        {
            // Only the bits named by enum members are set. For members 1, 2 and 4 the register
            // becomes 0x7.
            _register = SetAll;
            return State;
        }

        /// <summary>
        /// function name, set(). Set all items given by Value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>si_State</returns>
        public Enumeration Set(Enumeration value)
        {
            uint Mask = Convert.ToUInt32(value);
            _register |= Mask;
            return State;
        }

        /// <summary>
        /// Replaces the whole register instead of OR-ing into it, and keeps bits that no member
        /// names.
        /// </summary>
        public Enumeration Set(uint value)
        {
            _register = value;
            return State;
        }

        /// <summary>
        /// function name, IsSet(), Check if item of enumeration list is set or not.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool IsSet(Enumeration value)
        {
            // True only when every bit of value is set. A value of 0 is therefore always reported
            // as set.
            int Mask = Convert.ToInt32(value);
            return ((_register & Mask) == Mask);
        }

        /// <summary>
        /// property State, current flagged state,
        /// </summary>
        public Enumeration State => (Enumeration) Enum.ToObject(typeof(Enumeration), _register);

        public uint GetRegisterValue()
        {
            return _register;
        }
        public void SetRegisterValue(uint value)
        {
            _register = value;
        }

        /// <summary>
        /// Returns all Itemnames of the Enumeration list.
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllItemsNameList()
        {
            List<string> itemList = new List<string>();
            foreach (Enumeration item in Enum.GetValues(typeof(Enumeration)).Cast<Enumeration>())
            {
                itemList.Add(item.ToString());
            }

            return itemList;
        }

        /// <summary>
        /// Returns a dicionary of the selected enumeration items.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetSelectedItems()
        {
            var selectedItemsList = new Dictionary<string, int>();
            foreach (Enumeration item in Enum.GetValues(typeof(Enumeration)).Cast<Enumeration>())
            {
                // A member with value 0 passes IsSet, so it is always listed.
                if (this.IsSet(item))
                {
                    var value = Convert.ToInt32(item);
                    selectedItemsList.Add(item.ToString(), value);
                }
            }

            return selectedItemsList;
        }

        /*************************************************************************/

        uint ClearAll => 0; // mask with all bits cleared

        uint SetAll // mask with all bits set. Be carefull with enums with negative item values, raising errors.
        {
            get
            {
                uint registerMask = ClearAll;
                // The unboxing to int needs an int-based enum; any other underlying type throws
                // InvalidCastException here. A negative member such as -1 becomes 0xFFFFFFFF and
                // sets every bit. The mask is rebuilt by reflection on every access.
                foreach (int item in Enum.GetValues(typeof(Enumeration)))
                {
                    registerMask |= (uint) item;
                }
                return registerMask;
            }
        }
    }
}
