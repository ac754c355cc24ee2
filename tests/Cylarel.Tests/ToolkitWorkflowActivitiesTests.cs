/*
 * Checks how ActivityHelper.GenerateDisplayName builds readable type names, limiting an open
 * generic's parameter list to the requested count and rejecting a null type with
 * ArgumentNullException.
 */
namespace Cylarel.Tests
{
    using System;
    using Cylarel.Toolkit.Workflow;
    using Cylarel.Toolkit.Workflow.Activities;
    using Xunit;

    public class ToolkitWorkflowActivitiesTests
    {
        /// <summary>
        /// An empty generic type whose name and two type parameters feed the display-name checks.
        /// </summary>
        public class Pair<T1, T2>
        {
        }

        [Fact]
        public void DisplayNameNamesTheRequestedGenericArguments()
        {
            Assert.Equal("Pair<T1, T2>", ActivityHelper.GenerateDisplayName(typeof(Pair<,>), GenericArgumentCount.Two));
            // Asking for One on an open two-parameter type keeps only the first parameter, T1.
            Assert.Equal("Pair<T1>", ActivityHelper.GenerateDisplayName(typeof(Pair<,>), GenericArgumentCount.One));
            Assert.Equal("Pair<Int32, String>", ActivityHelper.GenerateDisplayName(typeof(Pair<int, string>), GenericArgumentCount.Two));
            Assert.Equal("Uri", ActivityHelper.GenerateDisplayName(typeof(Uri), GenericArgumentCount.One));
            // Nested generic arguments are expected to render recursively, with int? shown as
            // Nullable<Int32>.
            Assert.Equal("Pair<Nullable<Int32>, Pair<Int32, String>>", ActivityHelper.GenerateDisplayName(typeof(Pair<int?, Pair<int, string>>), GenericArgumentCount.Two));
        }

        [Fact]
        public void NullActivityTypeThrowsArgumentNullException()
        {
            Assert.Throws<ArgumentNullException>(() => ActivityHelper.GenerateDisplayName(null, GenericArgumentCount.One));
            ArgumentNullException again = Assert.Throws<ArgumentNullException>(() => ActivityHelper.GenerateDisplayName(null, GenericArgumentCount.Two));
            // The message must name the rejected parameter, activityType.
            Assert.Contains("activityType", again.Message);
        }
    }
}
