/*
 * Checks TypeCache and MethodCache. Types resolve by namespace-qualified or assembly-qualified
 * name and resolve again after Remove, while unknown names throw TypeLoadException with the name
 * in the message. Methods resolve from MethodCacheKey values built from a type handle, a method
 * name, and either parameter types or their handles; Remove drops an entry, and a later lookup
 * finds it again.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Reflection;
    using Cylarel.Framework.Reflection;
    using Xunit;

    public class FrameworkReflectionTests
    {
        [Fact]
        public void RetrievingAnUnknownTypeNamesItInTheTypeLoadException()
        {
            TypeLoadException error = Assert.Throws<TypeLoadException>(() => TypeCache.Retrieve("No.Such.Type"));

            Assert.Equal("The type 'No.Such.Type' could not be loaded.", error.Message);
        }

        [Fact]
        public void TypeCacheFindsATypeByShortAndQualifiedNameAndForgetsItOnRemove()
        {
            string qualified = typeof(FrameworkReflectionTests).AssemblyQualifiedName;

            // The name includes the System assembly, where Uri is found.
            Assert.Same(typeof(Uri), TypeCache.Retrieve("System.Uri, System"));
            Assert.Same(typeof(FrameworkReflectionTests), TypeCache.Retrieve(qualified));
            Assert.Same(typeof(string), TypeCache.Retrieve("System.String"));
            Assert.Same(typeof(string), TypeCache.Retrieve(typeof(string).AssemblyQualifiedName));

            TypeCache.Remove("System.String");
            TypeCache.Remove(qualified);

            // Remove only drops the cached entry; the next retrieval loads the type again and gets
            // the same Type object.
            Assert.Same(typeof(string), TypeCache.Retrieve("System.String"));
            Assert.Same(typeof(FrameworkReflectionTests), TypeCache.Retrieve(qualified));
        }

        [Fact]
        public void MethodCacheFindsOverloadsByTheirSignature()
        {
            MethodCacheKey textKey = new MethodCacheKey(typeof(Convert).TypeHandle, "ToInt32", new[] { typeof(string), typeof(int) });
            // A key built from type handles must equal the one built from Type objects and hash
            // the same, so both forms find one cache entry.
            MethodCacheKey sameKey = new MethodCacheKey(typeof(Convert).TypeHandle, "ToInt32", new[] { typeof(string).TypeHandle, typeof(int).TypeHandle });

            MethodBase method = MethodCache.Retrieve(textKey);

            Assert.Equal(sameKey, textKey);
            Assert.Equal(sameKey.GetHashCode(), textKey.GetHashCode());
            Assert.Equal(typeof(Convert).GetMethod("ToInt32", new[] { typeof(string), typeof(int) }), method);
            Assert.Same(method, MethodCache.Retrieve(sameKey));
            // The parameter list is part of the key: the one-parameter overload gives a different
            // key.
            Assert.NotEqual(new MethodCacheKey(typeof(Convert).TypeHandle, "ToInt32", new[] { typeof(string) }), textKey);

            // Remove takes the method itself, and the next retrieval looks it up again.
            MethodCache.Remove(method);
            Assert.Equal(method, MethodCache.Retrieve(textKey));
        }

        [Fact]
        public void MethodCacheFindsConstructorsHiddenMethodsAndMethodsOfGenericTypes()
        {
            // Covers a constructor, a non-public static method, and a method on a closed generic
            // type. Each is retrieved twice, so the second lookup gets whatever the first one
            // stored.
            MethodBase[] methods =
            {
                typeof(Uri).GetConstructor(new[] { typeof(string) }),
                typeof(FrameworkReflectionTests).GetMethod("Hidden", BindingFlags.NonPublic | BindingFlags.Static),
                typeof(System.Collections.Generic.List<int>).GetMethod("Add"),
            };

            foreach (MethodBase method in methods)
            {
                Assert.Equal(method, MethodCache.Retrieve(new MethodCacheKey(method)));
                Assert.Equal(method, MethodCache.Retrieve(new MethodCacheKey(method)));
            }
        }

        /// <summary>
        /// Found by name with NonPublic | Static flags in the test above.
        /// </summary>
        private static void Hidden(int value)
        {
        }
    }
}
