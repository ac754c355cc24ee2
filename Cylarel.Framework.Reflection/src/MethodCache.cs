using System;
using System.Collections.Generic;
using System.Reflection;

namespace Cylarel.Framework.Reflection
{
    /// <summary>
    /// Cache for MethodInfo instances, caching by MethodInfo type, name, and argument types.
    /// </summary>
    public static class MethodCache
    {
        private static readonly Dictionary<MethodCacheKey, RuntimeMethodHandle> _internalCache = new Dictionary<MethodCacheKey, RuntimeMethodHandle>();

        /// <summary>
        /// Adds the specified method to the cache.
        /// </summary>
        /// <param name="method">The method to add to the cache.</param>
        public static void Add(MethodBase method)
        {
            var key = new MethodCacheKey(method);

            InternalCache.Add(key, method.MethodHandle);
        }

        /// <summary>
        /// Adds the specified method to the cache.
        /// </summary>
        /// <param name="key">The cache key that maps to the method to add to the cache.</param>
        public static void Add(MethodCacheKey key)
        {
            MethodBase method = ConvertFromCacheKey(key);

            InternalCache.Add(key, method.MethodHandle);
        }

        /// <summary>
        /// Gets a cached MethodInfo object from the provided method cache key.
        /// </summary>
        /// <param name="key">The cache key that maps to the method that should be returned.</param>
        /// <returns>The method that was cached or the method based on the provided key.</returns>
        public static MethodBase Retrieve(MethodCacheKey key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            lock (InternalCache)
            {
                if (InternalCache.ContainsKey(key))
                {
                    // The method is already cached. Return the cached method
                    var cachedHandle = InternalCache[key];

                    return MethodBase.GetMethodFromHandle(cachedHandle, key.DeclaringTypeHandle);
                }

                var method = ConvertFromCacheKey(key);

                InternalCache.Add(key, method.MethodHandle);

                return method;
            }
        }

        private static MethodBase ConvertFromCacheKey(MethodCacheKey key)
        {
            var type = Type.GetTypeFromHandle(key.DeclaringTypeHandle);

            var parameters = new Type[key.ParameterTypes.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = Type.GetTypeFromHandle(key.ParameterTypes[i]);
            }

            const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

            if (key.MethodName == ConstructorInfo.ConstructorName)
            {
                return type.GetConstructor(Flags & ~BindingFlags.Static, null, parameters, null);
            }

            return type.GetMethod(key.MethodName, Flags, null, parameters, null);
        }

        /// <summary>
        /// Clears the cache of all methods.
        /// </summary>
        public static void Clear()
        {
            InternalCache.Clear();
        }

        /// <summary>
        /// Removes the method specified by the provided cache key from the cache.
        /// </summary>
        /// <param name="key">The cache key that maps to the method to remove.</param>
        public static void Remove(MethodCacheKey key)
        {
            if (InternalCache.ContainsKey(key))
            {
                InternalCache.Remove(key);
            }
        }

        /// <summary>
        /// Removes the specified method from the cache.
        /// </summary>
        /// <param name="method">The method to remove from the cache.</param>
        public static void Remove(MethodBase method)
        {
            var key = new MethodCacheKey(method);

            Remove(key);
        }

        private static Dictionary<MethodCacheKey, RuntimeMethodHandle> InternalCache
        {
            get { return _internalCache; }
        }
    }
}
