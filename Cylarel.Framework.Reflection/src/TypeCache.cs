using System;
using System.Collections.Generic;
using System.Globalization;
using Cylarel.Framework.Reflection.Properties;

namespace Cylarel.Framework.Reflection
{
    /// <summary>
    /// Cache for Type instances based on the string representation of the type name.
    /// </summary>
    public static class TypeCache
    {
        private static readonly Dictionary<string, string> _keyMappings = new Dictionary<string, string>();
        private static readonly Dictionary<string, RuntimeTypeHandle> _internalCache = new Dictionary<string, RuntimeTypeHandle>();

        /// <summary>
        /// Gets the Type instance cached with the specified name.
        /// </summary>
        /// <param name="typeName">The name of the type to load from the cache.</param>
        /// <returns>The cached type or the loaded type if the specified type was not already cached.</returns>
        public static Type Retrieve(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                throw new ArgumentNullException("typeName");
            }

            lock (InternalCache)
            {
                if (InternalCache.ContainsKey(typeName))
                {
                    // The type is already cached. Return the cached type
                    var cachedHandle = InternalCache[typeName];

                    return Type.GetTypeFromHandle(cachedHandle);
                }

                if (KeyMappings.ContainsKey(typeName) && InternalCache.ContainsKey(KeyMappings[typeName]))
                {
                    // The key is one of the revised keys used during internal caching
                    var cachedName = KeyMappings[typeName];
                    var cachedHandle = InternalCache[cachedName];

                    return Type.GetTypeFromHandle(cachedHandle);
                }

                // The type is not cached yet. Load and cache the type information
                var type = Type.GetType(typeName);

                if (type == null)
                {
                    string message =
                        string.Format(CultureInfo.InvariantCulture, Resources.TypeLoadExceptionFormat, typeName);

                    throw new TypeLoadException(message);
                }

                var qualifiedName = type.AssemblyQualifiedName;

                if (typeName != qualifiedName)
                {
                    // The type caching used the assembly qualified name as the key. It is quite possible that
                    // multiple references to the same type could be specified, either with or without the 
                    // assembly qualified details. In order to ensure that those additional calls are still
                    // cached as expected, the KeyMappings dictionary is used to provide this mapping.
                    KeyMappings[typeName] = qualifiedName;
                }

                InternalCache[qualifiedName] = type.TypeHandle;

                return type;
            }
        }

        /// <summary>
        /// Clears all cached Type objects.
        /// </summary>
        public static void Clear()
        {
            KeyMappings.Clear();
            InternalCache.Clear();
        }

        /// <summary>
        /// Remove the type specified by the type name from the cache.
        /// </summary>
        /// <param name="typeName">The name of the Type to remove.</param>
        public static void Remove(string typeName)
        {
            if (KeyMappings.ContainsKey(typeName))
            {
                var cachedName = KeyMappings[typeName];

                InternalCache.Remove(cachedName);
                KeyMappings.Remove(typeName);
            }
            else
            {
                if (InternalCache.ContainsKey(typeName))
                {
                    InternalCache.Remove(typeName);
                }
            }
        }

        private static Dictionary<string, string> KeyMappings
        {
            get { return _keyMappings; }
        }

        private static Dictionary<string, RuntimeTypeHandle> InternalCache
        {
            get { return _internalCache; }
        }
    }
}
