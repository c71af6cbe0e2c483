/*
 * Collects parse, change and missing messages in three lists, plus a single result text, so a
 * caller can fill them while reading data and read them afterwards; Clear resets all four for the
 * next run.
 */
namespace Ixmeto.G5.ApplicationLogic.FunctionGenerator
{
    using System.Collections.Generic;

    /// <inheritdoc/>
    public class DeserializationMessages : IDeserializationMessages
    {
        /// <summary>
        /// The three list fields are readonly, so each getter always hands out the same instance
        /// and callers append to it directly.
        /// </summary>
        private readonly List<string> _parseMessages = new List<string>();

        /// <inheritdoc/>
        public List<string> ParseMessages
        {
            get
            {
                return _parseMessages;
            }
        }

        private readonly List<string> _changeMessages = new List<string>();

        /// <inheritdoc/>
        public List<string> ChangeMessages
        {
            get
            {
                return _changeMessages;
            }
        }

        private readonly List<string> _missingMessages = new List<string>();

        /// <inheritdoc/>
        public List<string> MissingMessages
        {
            get
            {
                return _missingMessages;
            }
        }

        /// <inheritdoc/>
        public string ResultMessage { get; set; }

        /// <inheritdoc/>
        public void Clear()
        {
            ParseMessages.Clear();
            ChangeMessages.Clear();
            MissingMessages.Clear();
            ResultMessage = string.Empty;
        }
    }
}
