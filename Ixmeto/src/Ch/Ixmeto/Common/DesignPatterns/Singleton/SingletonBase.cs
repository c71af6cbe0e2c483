using System;
using System.Reflection;

namespace Ch.Ixmeto.Common.DesignPatterns.Singleton
{
    /// <summary>
    /// This base class is a generic simple singleton pattern
    /// wich can be inherited by any class
    /// </summary>
    /// <typeparam name="T">The type of the class to create a sigleton on.</typeparam>
    public static class Singleton<T> where T : class
    {
        /// <summary>
        /// Volatile so that the unlocked read in Instance sees the fully constructed object, not a
        /// half-published reference.
        /// </summary>
        private static volatile T _instance;
        private static object _lock = new object();

        /// <summary>
        /// The instance of the given T.
        /// </summary>
        public static T Instance
        {
            get
            {
                // Checked outside the lock so reads after creation take no lock, then again inside
                // so two racing threads create only one instance.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            ConstructorInfo ci = null;
                            try
                            {
                                // Finds only a non-public parameterless instance constructor, so a
                                // T that has only a public constructor gets null here and throws
                                // below.
                                ci = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[0], null);
                            }
                            catch (Exception ex)
                            {
                                throw new SingletonException(ex);
                            }

                            // IsAssembly is true for an internal constructor, which is rejected
                            // too; private and protected constructors pass.
                            if (ci == null || ci.IsAssembly) // no private ctor or protected ctor
                                throw new SingletonException(string.Format("A private or protected constructor is missing for '{0}'.", typeof(T).Name));

                            // Invoke(null) passes no arguments to the parameterless constructor.
                            _instance = (T)ci.Invoke(null);
                        }
                    }
                }

                return _instance;
            }
        }
    }

    [Serializable]
    public class SingletonException : Exception
    {
        public SingletonException() { }
        public SingletonException(string message) : base(message) { }
        /// <summary>
        /// A null message makes Exception fall back to its default message text.
        /// </summary>
        public SingletonException(Exception innerException) : base((string) null, innerException) { }
        public SingletonException(string message, Exception innerException) : base(message, innerException) { }
        protected SingletonException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}
