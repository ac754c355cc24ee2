namespace Cylarel.Tests
{
    using System;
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
    }
}
