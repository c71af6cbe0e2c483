namespace Ixmeto.G5.ApplicationLogic.Base
{
    /// <summary>
    /// Argument guards.
    /// </summary>
    public static class Check
    {
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> when the value is null.
        /// </summary>
        public static void IsNull(object value, [global::System.Runtime.CompilerServices.CallerArgumentExpression(nameof(value))] string name = null)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
