/*
 * String value holder with change notification that defaults to the empty string and prints as its
 * current value.
 */
namespace Ixmeto.Common.DeepCloneable
{
    public class StringValue : GenericValue<string>, IStringValue
    {
        public StringValue(string initValue = "") : base(initValue)
        {
        }

        #region Overrides of Object

        public override string ToString()
        {
            return Value;
        }

        #endregion

        #region Implementation of IObjectClone

        public object CloneStructure(ObjectPool pool)
        {
            // Copies only the current text into a new instance; the pool is not used and
            // subscribers are not carried over.
            return new StringValue(Value);
        }

        #endregion
    }
}
