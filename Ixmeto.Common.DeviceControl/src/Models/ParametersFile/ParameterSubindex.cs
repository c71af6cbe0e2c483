using System;
using Ch.Ixmeto.Common.Databinding;
using Ixmeto.Common.DeviceControl.Models.Gridfile;

namespace Ixmeto.Common.DeviceControl.Models.ParametersFile
{
    /// <summary>
    /// One subindex of a parameter in a parameter file.
    /// </summary>
    public class ParameterSubindex : BasicViewModel, ICloneable
    {
        private bool _hasErrors;

        /// <summary>
        /// Raised when HasErrors changes; the owning parameter then rechecks its subindexes.
        /// </summary>
        public event Action SubIndexValidityChanged;

        public int Number { get; set; }
        public uint Index { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DefaultValue { get; set; }
        public string ValueRange { get; set; }
        public string Type { get; set; }
        public EAccessType AccessType { get; set; }

        public bool HasErrors
        {
            get => _hasErrors;
            set
            {
                if (value != _hasErrors)
                {
                    _hasErrors = value;
                    OnPropertyChanged("HasErrors");
                    SubIndexValidityChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// A copy of the values, without the subscribers of SubIndexValidityChanged.
        /// </summary>
        public object Clone()
        {
            return new ParameterSubindex
            {
                Number = Number,
                Index = Index,
                Name = Name,
                Description = Description,
                DefaultValue = DefaultValue,
                ValueRange = ValueRange,
                Type = Type,
                AccessType = AccessType,
                _hasErrors = _hasErrors
            };
        }
    }
}
