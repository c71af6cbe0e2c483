/*
 * Provides the one process-wide ValueItemUpdateDiscriminator, so every caller of Instance shares
 * the same subscriber table. The nested class with an explicit static constructor delays creation
 * until Instance is first read, and the runtime's type initialisation creates it once.
 */
namespace Ixmeto.Common.DeviceControl.ValueItems
{
    public sealed class ValueItemUpdateDiscriminator : ValueItemUpdateDiscriminatorBase
    {
        public static ValueItemUpdateDiscriminator Instance
        {
            get { return SingletonCreator.DiscriminatorInstance; }
        }

        #region Singletons

        private static class SingletonCreator
        {
            static SingletonCreator()
            {

            }

            internal static readonly ValueItemUpdateDiscriminator DiscriminatorInstance =
                new ValueItemUpdateDiscriminator();
        }

        #endregion
    }
}
