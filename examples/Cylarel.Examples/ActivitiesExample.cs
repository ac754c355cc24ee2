/*
 * Prints the display names that ActivityHelper builds for an open generic type, a nested closed
 * generic type and a non-generic type, then shows the null-type precondition failing.
 */
namespace Cylarel.Examples
{
    using System;
    using System.Collections.Generic;
    using Cylarel.Toolkit.Workflow;
    using Cylarel.Toolkit.Workflow.Activities;

    /// <summary>
    ///   Parts 001 and 014: display names of activity types, and the precondition on a missing type.
    /// </summary>
    public static class ActivitiesExample
    {
        public static void Run(string[] args)
        {
            Console.WriteLine(ActivityHelper.GenerateDisplayName(typeof(Dictionary<,>), GenericArgumentCount.Two));
            Console.WriteLine(ActivityHelper.GenerateDisplayName(typeof(Dictionary<,>), GenericArgumentCount.One));
            // Nested arguments are named with their own full count, so this prints
            // Dictionary<Nullable<Int32>, List<String>> when Two keeps both outer arguments.
            Console.WriteLine(ActivityHelper.GenerateDisplayName(typeof(Dictionary<int?, List<string>>), GenericArgumentCount.Two));
            Console.WriteLine(ActivityHelper.GenerateDisplayName(typeof(Uri), GenericArgumentCount.One));

            try
            {
                // A null type fails GenerateDisplayName's precondition before any name is read.
                ActivityHelper.GenerateDisplayName(null, GenericArgumentCount.One);
            }
            catch (ArgumentNullException ex)
            {
                Console.WriteLine("ArgumentNullException: " + ex.Message);
            }
        }
    }
}
