/*
 * Provides reflection and copy helpers: deep cloning through Force.DeepCloner, a test for simple
 * value-like types, and conversion between an object's properties and a name-to-value dictionary.
 */
using Force.DeepCloner;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Draderel.Utils
{
    public static class ClassUtils
    {
        public static T Clone<T>(this T other)
        {
            return DeepCopy(other);
        }

        /// <summary>
        /// Clone uses this too. If DeepClone throws, the message goes to the console and the same
        /// instance is returned, so the caller then shares the reference instead of holding a copy.
        /// </summary>
        public static T DeepCopy<T>(T other)
        {
            try
            {
                return other.DeepClone();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
                return other;
            }
        }

        /// <summary>
        /// Nullable types are judged by their underlying type, so int? counts as simple via int.
        /// DateTime is not primitive, so it counts as not simple.
        /// </summary>
        public static bool IsSimpleType(
            Type type)
        {
            return
                type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) ? IsSimpleType(type.GetGenericArguments()[0]) :
                type.IsPrimitive ||
                type.IsEnum ||
                type == typeof(string) ||
                type == typeof(decimal);
        }

        /// <summary>
        /// Each key must name a public property of T. GetProperty returns null for an unknown key,
        /// which makes SetValue fail with a NullReferenceException, and each value must be
        /// assignable to its property's type.
        /// </summary>
        public static T ToObject<T>(this IDictionary<string, object> source)
            where T : class, new()
        {
            var someObject = new T();
            var someObjectType = someObject.GetType();

            foreach (var item in source)
            {
                someObjectType
                         .GetProperty(item.Key)
                         .SetValue(someObject, item.Value, null);
            }
            return someObject;
        }

        /// <summary>
        /// By default this reads public instance properties; each property name becomes a key
        /// holding that property's current value.
        /// </summary>
        public static IDictionary<string, object> AsDictionary(this object source, BindingFlags bindingAttr =
            BindingFlags.Public | BindingFlags.Instance)
        {
            var props = source.GetType().GetProperties(bindingAttr);
            var retVal = new Dictionary<string, object>();
            foreach (var prop in props)
            {
                retVal[prop.Name] = prop.GetValue(source, null);
            }
            return retVal;
        }
    }
}
