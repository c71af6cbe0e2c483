/*
 * Deep-copies object graphs by reflection, limited to types that implement IConfigurationData and
 * arrays of such types. DeepClone rejects a null root and passes the object to ProcessObject,
 * which recurses through array elements and public properties. Value types and strings are
 * returned as they are, and any other reference type yields null.
 */
using Ixmeto.Common.DeviceControl.Models;
using System;
using System.Linq;

namespace Ixmeto.Common.DeviceControl
{
    public static class CloneHelper
    {
        #region ObjectClone

        public static T DeepClone<T>(T obj) where T : class
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            return (T)ProcessObject(obj);
        }

        private static object ProcessObject(object obj)
        {
            if (obj == null)
            {
                return (null);
            }

            Type objType = obj.GetType();
            // For arrays the element type decides, so an array of configuration objects is copied,
            // while an int[] is neither a value type nor a string and comes back null.
            bool isConfigurationData = (objType.IsArray ? objType.GetElementType() : objType).GetInterfaces().Any(x => x == typeof(IConfigurationData));
            
            if (objType.IsValueType || objType == typeof(string))
            {
                return (obj);
            }
            if (!isConfigurationData)
            {
                return (null);
            }

            if (objType.IsArray)
            {
                // The element type is found by stripping "[]" from the full name, e.g. "Ns.Item[]"
                // becomes "Ns.Item"; if that lookup yields null, the array falls through to the
                // class branch.
                Type arrEletype = Type.GetType(objType.FullName.Replace("[]", string.Empty));
                if (obj is Array arr && arrEletype != null)
                {
                    Array instance = Array.CreateInstance(arrEletype, arr.Length);
                    for (int i = 0; i < arr.Length; i++)
                    {
                        instance.SetValue(ProcessObject(arr.GetValue(i)), i);
                    }

                    return (Convert.ChangeType(instance, obj.GetType()));
                }
            }

            if (objType.IsClass)
            {
                object toret = Activator.CreateInstance(obj.GetType());

                foreach (System.Reflection.PropertyInfo prop in objType.GetProperties())
                {
                    object fieldValue = prop.GetValue(obj, null);
                    // A null source value is skipped, so the copy keeps whatever its parameterless
                    // constructor assigned.
                    if (fieldValue != null)
                    {
                        prop.SetValue(toret, ProcessObject(fieldValue), null);
                    }
                }

                return (toret);
            }

            throw (new ArgumentException("Unknown type"));
        }

        #endregion // ObjectClone
    }
}
