/*
 * Double value holder with change notification, starting at 0 unless given a value. Its clone is a
 * new instance holding the current value.
 */
namespace Ixmeto.Common.DeepCloneable
{
    public class ValueDouble : GenericValue<double>, IDoubleValue
    {
        public ValueDouble(double initValue = 0) : base(initValue)
        {
        }

        #region Implementation of IObjectClone

        public object CloneStructure(ObjectPool pool)
        {
            return new ValueDouble(Value);
        }

        #endregion
    }
}
