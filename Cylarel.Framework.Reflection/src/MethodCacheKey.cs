using System;
using System.Reflection;

namespace Cylarel.Framework.Reflection
{
    /// <summary>
    /// Cache key for MethodInfo instances based on their declaring type, name, and argument types.
    /// </summary>
    public class MethodCacheKey
    {
        private readonly RuntimeTypeHandle _declaringTypeHandle;
        private readonly string _methodName;
        private readonly RuntimeTypeHandle[] _parameterTypes;
        private int? _hashCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodCacheKey"/> class.
        /// </summary>
        /// <param name="method">The method to use as the source of the cache key.</param>
        public MethodCacheKey(MethodBase method)
            : this(method.DeclaringType.TypeHandle, method.Name, method.GetParameters())
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MethodCacheKey"/> class.
        /// </summary>
        /// <param name="handle">The declaring type of the method to include in the cache key.</param>
        /// <param name="method">The method name to include in the cache key.</param>
        /// <param name="parameters">The parameter types to include in the cache key.</param>
        public MethodCacheKey(RuntimeTypeHandle handle, string method, ParameterInfo[] parameters)
        {
            _declaringTypeHandle = handle;
            _methodName = method;
            _parameterTypes = new RuntimeTypeHandle[parameters.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                _parameterTypes[i] = parameters[i].ParameterType.TypeHandle;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodCacheKey"/> class.
        /// </summary>
        /// <param name="handle">The declaring type of the method to include in the cache key.</param>
        /// <param name="method">The method name to include in the cache key.</param>
        /// <param name="parameters">The parameter types to include in the cache key.</param>
        public MethodCacheKey(RuntimeTypeHandle handle, string method, Type[] parameters)
        {
            _declaringTypeHandle = handle;
            _methodName = method;
            _parameterTypes = new RuntimeTypeHandle[parameters.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                _parameterTypes[i] = parameters[i].TypeHandle;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodCacheKey"/> class.
        /// </summary>
        /// <param name="typeHandle">The declaring type of the method to include in the cache key.</param>
        /// <param name="method">The method name to include in the cache key.</param>
        /// <param name="parameters">The parameter types to include in the cache key.</param>
        public MethodCacheKey(RuntimeTypeHandle typeHandle, string method, RuntimeTypeHandle[] parameters)
        {
            _declaringTypeHandle = typeHandle;
            _methodName = method;
            _parameterTypes = new RuntimeTypeHandle[parameters.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                _parameterTypes[i] = parameters[i];
            }
        }

        /// <summary>
        /// Determines whether this instance and another specified object are equal.
        /// </summary>
        /// <param name = "obj">Another object to compare to.</param>
        /// <returns>
        /// 	<c>true</c> if <paramref name = "obj"/> and this instance are the same type and represent the same value; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var key = obj as MethodCacheKey;

            if (key == null)
            {
                return false;
            }

            return Equals(key);
        }

        /// <summary>
        /// Determines whether this instance and another specified object are equal.
        /// </summary>
        /// <param name = "key">Another object to compare to.</param>
        /// <returns>
        /// 	<c>true</c> if <paramref name = "key"/> and this instance represent the same method; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(MethodCacheKey key)
        {
            if (key == null)
            {
                return false;
            }

            if (ReferenceEquals(this, key))
            {
                return true;
            }

            if (ParameterTypes.Length != key.ParameterTypes.Length ||
                MethodName != key.MethodName ||
                DeclaringTypeHandle.Value != key.DeclaringTypeHandle.Value)
            {
                return false;
            }

            for (int i = 0; i < ParameterTypes.Length; i++)
            {
                if (ParameterTypes[i].Equals(key.ParameterTypes[i]) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the hash code for the instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code</returns>
        public override int GetHashCode()
        {
            if (_hashCode.HasValue)
            {
                return _hashCode.Value;
            }

            string text = String.Concat(DeclaringTypeHandle.Value, "|", MethodName);

            foreach (var parameter in ParameterTypes)
            {
                text = String.Concat(text, "|", parameter.Value);
            }

            _hashCode = text.GetHashCode();

            return _hashCode.Value;
        }

        /// <summary>
        /// Gets the handle that identifies the declaring type of the method.
        /// </summary>
        public RuntimeTypeHandle DeclaringTypeHandle
        {
            get { return _declaringTypeHandle; }
        }

        /// <summary>
        /// Gets the string the identifies the method name.
        /// </summary>
        public string MethodName
        {
            get { return _methodName; }
        }

        /// <summary>
        /// Gets the collection of type handles that identify the types in the method arguments.
        /// </summary>
        public RuntimeTypeHandle[] ParameterTypes
        {
            get { return _parameterTypes; }
        }
    }
}
