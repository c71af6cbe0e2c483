using System;

namespace Ixmeto.Common.DeviceControl.Models.Scope
{
    /// <summary>
    /// Configuration of one scope channel. Comparison and sort order use only Id.
    /// </summary>
    public class ScopeChannel : IConfigurationData, ICloneable, IComparable<ScopeChannel>
    {
        private string _dataType;
        private string _varVersion;

        public ScopeChannel()
        {
            Id = -1;
            IsActive = false;
            VarName = string.Empty;
            VarAddress = 0;
            AddressOffset = 0;
            DataType = string.Empty;
            PhysRef = string.Empty;
            // Unlike ScopeChannelSettings.ScaleRange, this value is not rounded to a standard
            // step.
            PerDivScale = 1;
            VarVersion = string.Empty;
            ScopeVariableId = -1;
            ScopeVariableUnit = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id. This is a unique id within the device.
        /// </summary>
        /// <value>The id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the variable name.
        /// </summary>
        /// <value>The name of the variable.</value>
        public string VarName { get; set; }

        /// <summary>
        /// Gets or sets the variable address.
        /// </summary>
        /// <value>The variable address.</value>
        public uint VarAddress { get; set; }

        /// <summary>
        /// Gets or sets the address offset.
        /// </summary>
        /// <value>The address offset.</value>
        public uint AddressOffset { get; set; }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                // Null and empty are stored unchanged. Any other text is upper-cased with the
                // current culture, so "float" is stored as "FLOAT".
                if (string.IsNullOrEmpty(value))
                {
                    _dataType = value;
                }
                else
                {
                    _dataType = value.ToUpper();
                }
            }
        }

        /// <summary>
        /// Gets or sets the phys ref.
        /// </summary>
        /// <value>The phys ref.</value>
        public string PhysRef { get; set; }

        /// <summary>
        /// Gets or sets the per div scale.
        /// </summary>
        /// <value>The per div scale.</value>
        public double PerDivScale { get; set; }

        /// <summary>
        /// Gets or sets the id of the associated scopeVariable.
        /// </summary>
        /// <value>The id.</value>
        public int ScopeVariableId { get; set; }

        /// <summary>
        /// Gets or sets the unit of the associated scopeVariable.
        /// </summary>
        /// <value>The unit.</value>
        public string ScopeVariableUnit { get; set; }

        /// <summary>
        /// Gets or sets the var version.
        /// </summary>
        /// <value>The var version.</value>
        public string VarVersion
        {
            get
            {
                return _varVersion;
            }
            set
            {
                _varVersion = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive { get; set; }

        /// <summary>
        /// Returns a new ConfigurationData object that is a memberwise copy of the current ConfigurationData object.
        /// This method performs a shallow copy of the current ScopeChannel object.
        /// </summary>
        /// <returns>A copy of the current ConfigurationData.</returns>
        public object Clone()
        {
            // Every field is a value type or a string, so the shallow copy shares nothing that can
            // be changed in place.
            return MemberwiseClone();
        }

        #region --- IComparable<ConfigurationData>

        /// <summary>
        /// Defines the default sort order as the id number.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>An int.</returns>
        public int CompareTo(ScopeChannel other)
        {
            // Channels with the same Id compare as equal, whatever their other values. other must
            // not be null, because its Id is read directly.
            if (Id == other.Id)
            {
                return 0;
            }
            else if (Id < other.Id)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        #endregion
    }
}
