// Project:         ApplicationLogic Bat Control Domain Model

namespace Ixmeto.G5.ApplicationLogic.BatControl
{
    using Interfaces;
    using System;

    /// <inheritdoc />
    public class SequenceValidator : ISequenceValidator
    {
        /// <inheritdoc />
        public bool DataValidated { get; set; }

        /// <inheritdoc />
        public bool IsDataValid { get; set; }

        /// <inheritdoc />
        public String ValidationFailedInfo { get; private set; }

        /// <summary>
        /// Sets DataValidated and IsDataValid to true and returns true. ValidationFailedInfo is not
        /// touched, so it stays null unless a value was stored earlier.
        /// </summary>
        public bool Validate(SequenceDomainModelDto sequenceDomainModelDto)
        {
            bool isValid = true;

            // Both flags are set before returning, so after any call they agree with the returned
            // value.
            DataValidated = true;
            IsDataValid = true;
            return isValid;
        }
    }
}
