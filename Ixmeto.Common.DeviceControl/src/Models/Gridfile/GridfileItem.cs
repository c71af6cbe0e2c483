/*
 * Holds one grid-file entry, a device parameter or variable with its address, data type, value
 * text and display state, and raises a change notification from every setter so bound views follow
 * it. Setting Active or State recomputes StateColor, setting LastResult toggles ToolTipIsVisible,
 * and setting SubBoardType looks up SubBoardName through BoardsController. The static
 * ValidateValue normalizes value text according to a data type string, and Validate and
 * FormatDefaultValue write its result back into Value. FormatValue and CutVerifiedValue add or
 * strip a verified value in parentheses at the end of Value. Clone makes a snapshot, and Restore
 * and CopyPropertiesFrom copy another item's state onto an existing instance through the setters.
 */
using Ch.Ixmeto.Common;
using Ch.Ixmeto.Common.Databinding;
using Ch.Ixmeto.Common.Extensions;
using Ixmeto.Common.DeviceAccess.Communication;
using Ixmeto.Common.DeviceControl.Models.Boards;
using System;
using System.Linq;
using System.Text;

namespace Ixmeto.Common.DeviceControl.Models.Gridfile
{
    public class GridfileItem : BasicViewModel, IAddress, ICloneable
    {
        /// <summary>
        /// Scale of the IQ24 fixed-point format, 2^24 = 16777216: a float 0.5 times this gives
        /// 8388608, and FactorIq24ToFloat (1/16777216) turns 8388608 back into 0.5.
        /// </summary>
        public const Int32 FactorFloatToIq24 = (1 << 24);
        public const Single FactorIq24ToFloat = 1.0f / FactorFloatToIq24;
        public const Int32 ZeroAddress = 0;

        /// <summary>
        /// Shared by all instances; ValidateValue and FormatDefaultValue log caught
        /// FormatExceptions here instead of rethrowing them.
        /// </summary>
        private static Ixmeto.Common.Logging.ILogging Log = new Ixmeto.Common.Logging.LoggingProvider().GetLogger("Ixmeto.Common.DeviceControl");

        /// <summary>
        /// GetStateColor combines each of these values with Active to choose a color key.
        /// </summary>
        [Serializable]
        public enum EState
        {
            /// <summary>
            /// Ok
            /// </summary>
            Ok,
            /// <summary>
            /// Error, wrong or out of range value
            /// </summary>
            Error,
            /// <summary>
            /// Duplicate Parameter/Variable
            /// </summary>
            Duplicate,
            /// <summary>
            /// Difference from Board FW versus Gridfile value
            /// </summary>
            Difference
        }

        [Serializable]
        public enum GridfileItemType
        {
            /// <summary>
            /// dynamic -- gets read from the device
            /// </summary>
            Variable,
            /// <summary>
            /// static -- gets read once at the connection to the device and allocated on the master-board
            /// </summary>
            Parameter
        };

        /// <summary>
        /// GUID in "N" form (32 hex digits, no hyphens). The copy constructor creates a new one,
        /// Clone and Restore carry the source's id over, and CopyPropertiesFrom keeps the target's
        /// own.
        /// </summary>
        public string Identifier { get; private set; }
        #region Private Fields.
        private string _dataType;
        private string _group;
        private string _name;
        private string _note;
        private string _physRef;
        private string _value;
        private string _subBoardType;
        private bool _active;
        private EState _state;
        private GridfileItemType _type;
        private string _verifiedValue;
        private bool _showVerify;
        private UInt32 _addressOffset;
        private UInt32 _address;
        private string _subBoardName;
        private EAccessType _accessType;
        private CommResultT _lastResult;
        /// <summary>
        /// Kept current by the Active and State setters through GetStateColor; Restore also writes
        /// it directly.
        /// </summary>
        private string _stateColor;
        /// <summary>
        /// Derived from LastResult: true whenever the last result is not OK.
        /// </summary>
        private bool _toolTipIsVisible;
        #endregion Private Fields.

        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the GridfileItem class.
        /// </summary>
        /// <param name="type">Type of the representative parameter or variable.</param>
        public GridfileItem(GridfileItemType type)
        {
            Name = String.Empty;
            // Going through the setter with an empty type sets SubBoardName to "None".
            SubBoardType = String.Empty;
            Address = 0;

            DataType = "UINT16";
            Value = "0";
            // Active is set before State, and each setter recomputes StateColor, so it ends as
            // "ActiveGreen" once State is Ok.
            Active = true;
            State = EState.Ok;
            Type = type;
            // OK leaves ToolTipIsVisible false.
            LastResult = CommResultT.OK; 
            Group = "";
            PhysRef = "0";
            VerifiedValue = "";
            Note = "";
            ShowVerify = false;

            // Parameters default to write-only and variables to read-only. AddressOffset is not
            // assigned here and stays 0.
            AccessType = type == GridfileItemType.Parameter ? EAccessType.WriteOnly : EAccessType.ReadOnly;
            Identifier = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Applies the same defaults as the type-only constructor, then sets SubBoardType. Its
        /// setter resolves SubBoardName through BoardsController unless the type is null or empty.
        /// </summary>
        public GridfileItem(GridfileItemType type, string subBoardType) : this(type)
        {
            SubBoardType = subBoardType;
        }

        /// <summary>
        /// Initializes a new instance of the GridfileItem class.
        /// </summary>
        /// <param name="gridFileItem">GridFileItem has to fill the new created item.</param>
        public GridfileItem(GridfileItem gridFileItem)
        {
            // Copies through the setters, so strings are trimmed again and SubBoardType triggers
            // the SubBoardName lookup. StateColor and ToolTipIsVisible are recomputed from Active,
            // State and LastResult, not copied.
            Name = gridFileItem.Name;
            SubBoardType = gridFileItem.SubBoardType;
            Address = gridFileItem.Address;
            AddressOffset = gridFileItem.AddressOffset;

            DataType = gridFileItem.DataType;
            Value = gridFileItem.Value;
            Active = gridFileItem.Active;
            State = gridFileItem.State;
            Type = gridFileItem.Type;
            AccessType = gridFileItem.AccessType;
            LastResult = gridFileItem.LastResult;
            Group = gridFileItem.Group;
            PhysRef = gridFileItem.PhysRef;
            VerifiedValue = gridFileItem.VerifiedValue;
            Note = gridFileItem.Note;
            ShowVerify = gridFileItem.ShowVerify;

            // A fresh Identifier makes the copy a distinct item, unlike Clone, which keeps the
            // source's id.
            Identifier = Guid.NewGuid().ToString("N");
        }
        #endregion Constructors.

        #region Public Properties.
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
                OnPropertyChanged(() => Active);
                // Keeps StateColor in step with the flag; for example, turning an Error item
                // inactive changes "ActiveRed" to "InactiveRed".
                StateColor = GetStateColor();
            }
        }

        public EState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                OnPropertyChanged(() => State);
                StateColor = GetStateColor();
            }
        }

        /// <summary>
        /// Maps State and Active to a color key, with an active and an inactive key for each of the
        /// four states; for example, Duplicate with Active false gives "InactivePurple". A State
        /// value outside the four named members yields an empty string.
        /// </summary>
        private string GetStateColor()
        {
            if (State == GridfileItem.EState.Ok)
            {
                if (Active)
                {
                    return "ActiveGreen";
                }
                else
                {
                    return "LightGray";
                }
            }
            else if (State == GridfileItem.EState.Error)
            {
                if (Active)
                {
                    return "ActiveRed";
                }
                else
                {
                    return "InactiveRed";
                }
            }
            else if (State == GridfileItem.EState.Duplicate)
            {
                if (Active)
                {
                    return "ActivePurple";
                }
                else
                {
                    return "InactivePurple";
                }
            }
            else if (State == GridfileItem.EState.Difference)
            {
                if (Active)
                {
                    return "ActiveYellow";
                }
                else
                {
                    return "InactiveYellow";
                }
            }

            return string.Empty;            
        }

        public CommResultT LastResult
        {
            get
            {
                return _lastResult;
            }
            set
            {
                _lastResult = value;
                OnPropertyChanged(() => LastResult);
                // Any result other than OK shows the tooltip, and setting OK hides it again.
                ToolTipIsVisible = _lastResult != CommResultT.OK;
            }
        }
                
        public GridfileItemType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
                OnPropertyChanged(() => Type);
            }
        }

        public string Group
        {
            get
            {
                return _group;
            }
            set
            {
                // Assigning null keeps the previous group but still raises the notification; any
                // other text is stored trimmed.
                if (value != null)
                {
                    _group = value.Trim();
                }
                OnPropertyChanged(() => Group);
            }
        }

        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                // Same null and trim rule as Group, so "UINT16 " still matches the "UINT16" case
                // in ValidateValue and FormatDefaultValue.
                if (value != null)
                {
                    _dataType = value.Trim();
                }
                OnPropertyChanged(() => DataType);
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Trimmed like Group. FormatValue, Validate and FormatDefaultValue all write
                // through this setter, so a null result from them leaves Value unchanged.
                if (value != null)
                {
                    _value = value.Trim();
                }
                OnPropertyChanged(() => Value);
            }
        }

        public string VerifiedValue
        {
            get
            {
                return _verifiedValue;
            }
            set
            {
                // Stored as given, untrimmed and possibly null; DisplayValue and FormatValue use
                // it only when it is non-empty.
                _verifiedValue = value;
                OnPropertyChanged(() => VerifiedValue);
            }
        }

        public string DisplayValue
        {
            get
            {
                // With no verified value, or ShowVerify off, this is just Value. Otherwise it
                // reads like "154 (0x009A)", a suffix that FormatValue put in Value cut first.
                if (string.IsNullOrEmpty(VerifiedValue))
                {
                    return Value;
                }
  
                return ShowVerify ? $"{CutVerifiedValue(Value)} ({VerifiedValue})" : Value;
            }
            set
            {
                // Writes the Value backing field directly, without trimming, and raises the
                // notification for DisplayValue only, not for Value.
                if (value != null)
                {
                    _value = value;
                }
                OnPropertyChanged(() => DisplayValue);
            }
        }

        /// <summary>
        /// Eventual note to the item.
        /// </summary>
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                if (value != null)
                {
                    _note = value.Trim();
                }
                OnPropertyChanged(() => Note);
            }
        }

        /// <summary>
        /// Physical reference for the parameter, can have user specific meaning.
        /// </summary>
        public string PhysRef
        {
            get
            {
                return _physRef;
            }
            set
            {
                // Same null and trim rule as Group.
                if (value != null)
                {
                    _physRef = value.Trim();
                }
                OnPropertyChanged(() => PhysRef);
            }
        }

        public bool ShowVerify
        {
            get
            {
                return _showVerify;
            }
            set
            {
                // Read only by the DisplayValue getter, and FormatValue sets it when it adds or
                // strips the suffix. Changing it raises no DisplayValue notification.
                _showVerify = value;
                OnPropertyChanged(() => ShowVerify);
            }
        }

        public UInt32 AddressOffset
        {
            get
            {
                return _addressOffset;
            }
            set
            {
                _addressOffset = value;
                OnPropertyChanged(() => AddressOffset);
            }

        }

        public string Name
        {
            get 
            {
                return _name;
            }

            set
            {
                if (value != null)
                {
                    _name = value.Trim();
                }
                OnPropertyChanged(() => Name);
            }
        }

        /// <summary>
        /// Gets or sets device address.
        /// </summary>
        public UInt32 Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
                OnPropertyChanged(() => Address);
            }
        }
        #region Board properties
        /// <summary>
        /// Gets or sets subBoard type.
        /// </summary>
        public string SubBoardType
        {
            get
            {
                return _subBoardType;
            }
            set
            {
                // Null or empty shows "None"; otherwise the name is fetched from
                // BoardsController.Instance on every assignment.
                _subBoardType = value;
                if (String.IsNullOrEmpty(value))
                {
                    SubBoardName = "None";
                }
                else
                {
                    SubBoardName = BoardsController.Instance.Name(_subBoardType);
                }
                OnPropertyChanged(() => SubBoardType);
            }
        }

        /// <summary>
        /// Set SubBoardType without triggering subBoardName
        /// </summary>
        /// <param name="subBoardType"></param>
        public void SetSubBoardType(string subBoardType)
        {
            // SubBoardName keeps its previous value until it is set separately.
            _subBoardType = subBoardType;
            OnPropertyChanged(() => SubBoardType);
        }

        /// <summary>
        /// Gets or sets sub board name for entire sub-board type name.
        /// </summary>
        public string SubBoardName
        {
            get
            {
                return _subBoardName;
            }
            set
            {
                _subBoardName = value;
                OnPropertyChanged(() => SubBoardName);
            }
        }
        #endregion Board properties

        public EAccessType AccessType
        {
            get
            {
                return _accessType;
            }
            set
            {
                _accessType = value;
                OnPropertyChanged(() => AccessType);
            }
        }

        public string StateColor
        {
            get
            {
                return _stateColor;
            }
            set
            {
                _stateColor = value;
                OnPropertyChanged(() => StateColor);
            }
        }

        public bool ToolTipIsVisible
        {
            get
            {
                return _toolTipIsVisible;
            }
            // Private, so only the LastResult setter changes it.
            private set
            {
                _toolTipIsVisible = value;
                OnPropertyChanged(() => ToolTipIsVisible);
            }
        }
        #endregion Public Properties.

        #region Public Methods.
        /// <summary>
        /// Cut the verifyValue from the inputValue, e.g. 154 (0x009A) it is allowed to put the verify value in the Gridfile.xml Value field.
        /// </summary>
        /// <param name="inputValue">Value, maybe with verified value in Gridfile.xml.</param>
        /// <returns></returns>
        #region CutVerifiedValue

        public static String CutVerifiedValue(String inputValue)
        {
            // Null, empty, or text without '(' is returned unchanged. Otherwise the text before
            // the first '(' is kept and trimmed: "154 (0x009A)" splits into "154 " and "0x009A)",
            // giving "154".
            var returnValue = inputValue;
            if (!String.IsNullOrEmpty(inputValue) && inputValue.Contains("("))
            {
                var inputValueArr = inputValue.Split('(');
                if (inputValueArr.Any())
                {
                    returnValue = inputValueArr[0].Trim();
                }
            }
            return returnValue;
        }

        #endregion CutVerifiedValue
        /// <summary>
        /// If showVerify is true the value will contain the verifyValue in addition.
        /// </summary>
        /// <param name="showVerify">Add verify value to value if true otherwise remove verifyValue from Value.</param>
        public void FormatValue(bool showVerify)
        {
            // With a non-empty VerifiedValue, appends it in parentheses and sets ShowVerify; for
            // example, "154" and "0x009A" become "154 (0x009A)". An empty VerifiedValue changes
            // nothing, including ShowVerify.
            if (showVerify)
            {
                if (!String.IsNullOrEmpty(VerifiedValue))
                {
                    Value = Value + " (" + VerifiedValue + ")";
                    ShowVerify = true;
                }
            }
            else
            {
                // Keeps only the trimmed text before the first '(', as CutVerifiedValue does, and
                // clears ShowVerify. A Value without '(' is left as is, and ShowVerify is then not
                // touched.
                if (!String.IsNullOrEmpty(Value))
                {
                    if (Value.Contains("("))
                    {
                        var valueVerify = Value.Split('(');
                        if (valueVerify.Any())
                        {
                            Value = valueVerify[0].Trim();
                            ShowVerify = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If Default value will be empty a 0 value will be displayed as default.
        /// </summary>
        /// <param name="errorMessage">Error description if fails, dictionary key from MessageStrings.xml.</param>
        public void FormatDefaultValue(out string errorMessage)
        {
            // Cleared first. Only the BIN, HEX, ASCII, BOOLEAN, BIT and BYTE branches can fill it,
            // from the validator.
            errorMessage = String.Empty;
            try
            {
                // Only a null or empty Value gets a type default; any other value is normalized by
                // ValidateValue.
                if (String.IsNullOrEmpty(Value))
                {
                    switch (DataType)
                    {
                        case "UINT8":
                        case "UINT16":
                        case "UINT32":
                            {
                                // Integer types default to "0", formatted with the application
                                // culture.
                                Value = 0.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                                break;
                            }
                        case "SINT16":
                        case "SINT32":
                            {
                                Value = 0.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                                break;
                            }
                        case "BIN":
                            {
                                Value = GridfileItemValidator.ParseValue("BIN", "0", out errorMessage); // Compatibility with previous version and to have the bin sign b.
                                break;
                            }
                        case "HEX":
                            {
                                Value = GridfileItemValidator.ParseValue("HEX", "0", out errorMessage); // Compatibility with previous version and to have the hex sign 0x.
                                break;
                            }
                        case "IQ24":
                            {
                                // Floating types default to zero in exponent form with five
                                // decimals, e.g. "0.00000e+000", with the decimal separator taken
                                // from AppCultureInfo.
                                Value = 0F.ToString("e5", LocalizationSettingsBase.AppCultureInfo);
                                break;
                            }
                        case "FLOAT":
                            {
                                Value = 0F.ToString("e5", LocalizationSettingsBase.AppCultureInfo);
                                break;
                            }
                        case "VISIBLE_STRING":
                            {
                                // Strings default to empty, so Value stays empty rather than "0".
                                Value = "";
                                break;
                            }

                        case "ASCII":
                            {
                                Value = GridfileItemValidator.ParseValue("ASCII", "0", out errorMessage); // Compatibility with previous version and to have the ascii flag(s).
                                break;
                            }
                        case "BOOLEAN":
                            {
                                Value = GridfileItemValidator.ParseValue("BOOLEAN", "0", out errorMessage);
                                break;
                            }
                        case "BIT10":
                        case "BIT11":
                        case "BIT12":
                        case "BIT13":
                        case "BIT14":
                        case "BIT15":
                        case "BIT4":
                        case "BIT0":
                        case "BIT1":
                        case "BIT2":
                        case "BIT3":
                        case "BIT5":
                        case "BIT6":
                        case "BIT7":
                        case "BIT8":
                        case "BIT9":
                            {
                                // The BITn defaults come from the bin string parser, while
                                // ValidateValue uses ParseBitValueToString for these types.
                                Value = GridfileItemValidator.ParseBinValueToString("0", out errorMessage);
                                break;
                            }
                        case "BYTE":
                            {
                                Value = GridfileItemValidator.ParseValue("BYTE", "0", out errorMessage);
                                break;
                            }
                        default:
                            {
                                // Unrecognized data types fall back to "0", in line with
                                // ValidateValue's default branch, which converts them as SINT32.
                                Value = 0.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                                break;
                            }
                    }
                }
                else
                {
                    // Non-empty values are normalized, and an empty result from ValidateValue
                    // replaces Value. errorMessage stays empty on this path.
                    Value = ValidateValue(DataType, Value);
                }
            }
            catch (FormatException fe)
            {
                // Format errors are logged and swallowed. Value keeps whatever was assigned before
                // the exception, and errorMessage keeps its last value.
                Log.LogError(fe.Message, fe);
            }
        } // FormatDefaultValue

        /// <summary>
        /// Validates the value of this instance.
        /// </summary>
        public void Validate()
        {
            // Normalizes Value in place. For BOOLEAN, BYTE, HEX, IQ24 and ASCII, a value the
            // helper rejects becomes an empty string.
            Value = ValidateValue(DataType, Value);
        }

        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <param name="sourceValue">The source value.</param>
        /// <returns></returns>
        public static String ValidateValue(string dataType, string sourceValue)
        {
            // Stays empty when a parse helper reports failure or a FormatException is caught, so
            // callers get "" instead of an exception.
            var returnValue = string.Empty;
            try
            {
                switch (dataType)
                {
                    // UINT8 shares the 16-bit conversion with UINT16, and no separate 8-bit range
                    // is applied here.
                    case "UINT8":
                    case "UINT16":
                        {
                            var value = sourceValue.ToUInt16((UInt16)0);
                            returnValue = value.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                            break;
                        }

                    case "SINT16":
                        {
                            var value = sourceValue.ToInt16((Int16)0);
                            returnValue = value.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                            break;
                        }

                    case "UINT32":
                        {
                            var value = sourceValue.ToUInt32((UInt32)0);
                            returnValue = value.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                            break;
                        }
                    case "BOOLEAN":
                        {
                            if (GridfileItemValidator.ParseBooleanValueToByte(sourceValue, out byte userBool))
                            {
                                returnValue = userBool.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                            }
                            break;
                        }
                    case "BYTE":
                        {
                            if (GridfileItemValidator.ParseByteValueToByte(sourceValue, out byte userByte))
                            {
                                returnValue = userByte.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                            }
                            break;
                        }
                    case "HEX":
                        {
                            // Parsed as a signed 16-bit value and printed as "0x" plus four
                            // uppercase hex digits; for example, 154 gives "0x009A" and -1 gives
                            // "0xFFFF".
                            if (GridfileItemValidator.ParseHexValueToInt16(sourceValue, out Int16 userHex))
                            {
                                returnValue = "0x" + userHex.ToString("X4", LocalizationSettingsBase.AppCultureInfo);
                            }
                            break;
                        }
                    case "SINT32":
                        {
                            var value = sourceValue.ToInt32(0);
                            returnValue = value.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                            break;
                        }
                    case "BIN":
                        {
                            // The helper's result is returned whether or not it reported an error
                            // message.
                            returnValue = GridfileItemValidator.ParseBinValueToString(sourceValue, out string errorMessage);
                            break;
                        }
                    case "IQ24":
                        {
                            if (GridfileItemValidator.ParseIq24Value(sourceValue, out Double userIq24))
                            {
                                // Printed with ten exponent decimals; for example, 0.5 becomes
                                // "5.0000000000e-001" with the culture's decimal separator.
                                returnValue = userIq24.ToString("e10", LocalizationSettingsBase.AppCultureInfo);
                            }
                            break;
                        }
                    case "FLOAT":
                        {
                            var value = sourceValue.ToFloat(0F);
                            // Five exponent decimals; for example, 1.5 becomes "1.50000e+000".
                            returnValue = value.ToString("e5", LocalizationSettingsBase.AppCultureInfo);
                            break;
                        }
                    case "VISIBLE_STRING":
                        {
                            // Passed through untouched, null included.
                            returnValue = sourceValue;
                            break;
                        }

                    case "ASCII":
                        {
                            var valueAsHex = GridfileItemValidator.ParseAsciiValueToString(sourceValue, out string errorMessage);
                            // The helper's output is kept only when it reports no error; otherwise
                            // the result stays empty.
                            if (String.IsNullOrEmpty(errorMessage))
                            {
                                returnValue = valueAsHex;
                            }
                            break;
                        }
                    case "BIT10":
                    case "BIT11":
                    case "BIT12":
                    case "BIT13":
                    case "BIT14":
                    case "BIT15":
                    case "BIT4":
                    case "BIT0":
                    case "BIT1":
                    case "BIT2":
                    case "BIT3":
                    case "BIT5":
                    case "BIT6":
                    case "BIT7":
                    case "BIT8":
                    case "BIT9":
                        {
                            // Every BITn type uses the bit parser, and its error message is not
                            // checked.
                            returnValue = GridfileItemValidator.ParseBitValueToString(sourceValue, out string errorMessage);
                            break;
                        }
                    default:// SINT32
                        {
                            // Any type string not listed above is converted as a 32-bit signed
                            // integer.
                            var value = sourceValue.ToInt32(0);
                            returnValue = value.ToString("D", LocalizationSettingsBase.AppCultureInfo);
                            break;
                        }
                }
            }
            catch (FormatException fe)
            {
                Log.LogError(fe.Message, fe);
            }

            return returnValue;
        } // ValidateValue

        #endregion Public Methods.

        #region ICloneable

        public object Clone()
        {
            // MemberwiseClone copies every field, Identifier and ShowVerify included. The lines
            // below then reassign the strings as new instances through the setters, which trims
            // them and raises notifications on the clone.
            var item = (GridfileItem)MemberwiseClone();
            item.AccessType = AccessType;
            // Keeps the source's value, so clone and source share an id. A StringBuilder built
            // from a null string yields "", so null strings become empty in the clone.
            item.Identifier = new StringBuilder(Identifier).ToString();
            // Written to the field rather than the property to skip the BoardsController lookup;
            // the next line copies SubBoardName itself.
            item._subBoardType = new StringBuilder(_subBoardType).ToString();
            item.SubBoardName = new StringBuilder(SubBoardName).ToString();
            item.Group = new StringBuilder(Group).ToString();
            item.Name = new StringBuilder(Name).ToString();
            item.DataType = new StringBuilder(DataType).ToString();
            item.Value = new StringBuilder(Value).ToString();
            item.Note = new StringBuilder(Note).ToString();
            item.PhysRef = new StringBuilder(PhysRef).ToString();
            item.VerifiedValue = new StringBuilder(VerifiedValue).ToString();

            return item;
        }

        /// <summary>
        /// Restore from memory
        /// </summary>
        /// <param name="obj"></param>
        public void Restore(GridfileItem obj)
        {
            // Copies another item's state onto this one, Identifier included. Active and State are
            // set first, so their setters recompute StateColor before the source's stored color
            // overwrites it. ShowVerify is not copied.
            Identifier = obj.Identifier;
            Active = obj.Active;
            State = obj.State;
            StateColor = obj.StateColor;
            AccessType = obj.AccessType;
            Type = obj.Type;
            Group = obj.Group;
            Name = obj.Name;
            DataType = obj.DataType;
            Address = obj.Address;
            Value = obj.Value;
            Note = obj.Note;
            PhysRef = obj.PhysRef;
            AddressOffset = obj.AddressOffset;
            VerifiedValue = obj.VerifiedValue; 
            // The field write skips the SubBoardType lookup, and SubBoardName is copied on the
            // next line.
            _subBoardType = obj._subBoardType;
            SubBoardName = obj.SubBoardName;
            // Set last, which also recomputes ToolTipIsVisible from the copied result.
            LastResult = obj.LastResult;
        }

        /// <summary>
        /// Like Restore, but keeps this item's own Identifier and does not copy StateColor, which
        /// the State and Active setters recompute. Strings go through StringBuilder, so a null
        /// source string arrives as "". ShowVerify is not copied.
        /// </summary>
        public void CopyPropertiesFrom(GridfileItem source)
        {
            this.State = source.State;
            this.Active = source.Active;
            this.AccessType = source.AccessType;
            this.Type = source.Type;
            this.Group = new StringBuilder(source.Group).ToString();
            this.Name = new StringBuilder(source.Name).ToString();
            this.DataType = new StringBuilder(source.DataType).ToString();
            this.Address = source.Address;
            this.Value = new StringBuilder(source.Value).ToString();
            this.Note = new StringBuilder(source.Note).ToString();
            this.PhysRef = new StringBuilder(source.PhysRef).ToString();
            this.AddressOffset = source.AddressOffset;
            this.VerifiedValue = new StringBuilder(source.VerifiedValue).ToString();
            this._subBoardType = new StringBuilder(source._subBoardType).ToString();
            this.SubBoardName = new StringBuilder(source.SubBoardName).ToString();
            this.LastResult = source.LastResult;
        }

        #endregion ICloneable
    }
}
