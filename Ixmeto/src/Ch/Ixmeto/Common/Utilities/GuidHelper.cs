using System;

namespace Ch.Ixmeto.Common.Utilities
{
    /// <summary>
    /// Holds a new unique id; ToString gives it as text.
    /// </summary>
    public class GuidHelper
    {
        private readonly Guid _guid = Guid.NewGuid();

        public override string ToString()
        {
            return _guid.ToString();
        }
    }
}
