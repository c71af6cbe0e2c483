/*
 * Plain holder for one parameter's descriptive fields. It starts with empty strings, zero Index
 * and SubIndex, BoardType "None" and DefaultValue "0", and no member checks or converts what is
 * assigned.
 */
using System;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
    public class ParameterViewContent
    {
        private string _defaultValue;
        
        public ParameterViewContent()
        {
            Name = string.Empty;
            Type = string.Empty;
            Group = string.Empty;
            Note = string.Empty;
            PhysRef = string.Empty;
            Index = 0;
            SubIndex = 0;
            SubindexDescription = string.Empty;
            Accesstype = string.Empty;
            BoardType = "None";
            DefaultValue = "0";
        }

        public string Name { get; set; }
        public string Type { get; set; }
        public string Group { get; set; }
        public string Note { get; set; }
        public string PhysRef { get; set; }
        public uint Index { get; set; }
        public uint SubIndex { get; set; }
        public string SubindexDescription { get; set; }
        public string Accesstype { get; set; }
        public string BoardType { get; set; }

        /// <summary>
        /// Has an explicit backing field, but get and set pass the value through unchanged, null
        /// included.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
            }
        }
    }
}
