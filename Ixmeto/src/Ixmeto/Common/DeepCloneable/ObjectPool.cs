/*
 * Memoizes clones per source object during a cloning pass, so an object reached through several
 * references is cloned once and every reference maps to that one clone. GetClone first looks in
 * the dictionary. It then tries IObjectClone.CloneStructure, which receives this pool to clone its
 * own children, then ICloneable.Clone, and finally a caller-supplied handler. Mappings persist for
 * the pool's lifetime, so reusing a pool returns clones made earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Ixmeto.Common.DeepCloneable
{
    public class ObjectPool
    {
        public delegate object CloneHandler(object reference);

        /// <summary>
        /// Keys are the source objects, and lookups use their Equals and GetHashCode, so two
        /// distinct but equal sources share one clone.
        /// </summary>
        private readonly IDictionary<object, object> _dictionary;

        public ObjectPool()
        {
            _dictionary = new Dictionary<object, object>();
        }

        public object GetClone(object reference, CloneHandler unknownHandler)
        {
            if (reference == null)
            {
                return null;
            }

            object clone;
            if (_dictionary.TryGetValue(reference, out clone))
            {
                return clone;
            }
            
            var cloneable1 = reference as IObjectClone;
            if (cloneable1 != null)
            {
                // IObjectClone is preferred over ICloneable when a type implements both.
                clone = cloneable1.CloneStructure(this);
            }
			else
			{ 
                var cloneable2 = reference as ICloneable;
                if (cloneable2 != null)
                {
                    clone = cloneable2.Clone();
                }
                else
                {
                    clone = unknownHandler(reference);
                }
            }

            // The mapping is stored only after cloning finishes, so lookups made inside
            // CloneStructure see this object's clone only if Assign was called first.
            _dictionary[reference] = clone;

            return clone;
        }

        public T GetTypedClone<T>(T reference, CloneHandler unknownHandler)
        {
            return (T) GetClone(reference, unknownHandler);
        }

        public object GetClone(object reference)
        {
            // For objects that support neither cloning interface, this overload throws
            // ArgumentException.
            return GetClone(reference, x => throw new ArgumentException());
        }

        public T GetTypedClone<T>(T reference)
        {
            return (T) GetClone(reference);
        }

        public IList<T> GetCloneList<T>(IEnumerable<T> source)
        {
            var list = new List<T>();
            // Null elements stay null, because GetClone returns null for them.
            foreach (T i in source)
            {
                list.Add((T) GetClone(i));
            }

            return list;
        }

        public Dictionary<TKey, TValue> GetClonedDictionary<TKey, TValue>(IDictionary<TKey, TValue> source)
        {
            if (source == null)
            {
                return null;
            }

            var d = new Dictionary<TKey, TValue>();
            foreach (var kvp in source)
            {
                // Only the values are cloned; the keys are reused as they are.
                d[kvp.Key] = GetTypedClone(kvp.Value);
            }

            return d;
        }

        /// <summary>
        /// Overwrites any existing mapping. Later GetClone calls for this reference return the
        /// assigned value without cloning.
        /// </summary>
        public void Assign(object reference, object value)
        {
            if (reference != null)
            {
                _dictionary[reference] = value;
            }
        }

        public object Find(object reference)
        {
            object value;
            try
            {
                // A null key makes Dictionary throw, which is caught here, so both a missing
                // reference and a null reference yield null.
                if (!_dictionary.TryGetValue(reference, out value))
                {
                    value = null;
                }
            }
            catch
            {
                value = null;
            }

            return value;
        }
    }
}
