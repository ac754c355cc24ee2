/*
 * Picks an example by its name in the first argument and runs it with the full argument list.
 */
namespace Cylarel.Examples
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///   Runs the example of one part, chosen by the first argument.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Keys use the dictionary's default comparer, so names match only in exact case.
        /// </summary>
        private static readonly Dictionary<string, Action<string[]>> Examples = new Dictionary<string, Action<string[]>>
        {
            { "activities", ActivitiesExample.Run },
            { "blog", BlogExample.Run },
            { "rules", RulesExample.Run },
            { "channel", ChannelExample.Run },
            { "codesmith", CodeSmithExample.Run },
            { "settings", SettingsExample.Run },
            { "smartcode", SmartCodeExample.Run },
            { "workflow", WorkflowExample.Run },
        };

        public static int Main(string[] args)
        {
            Action<string[]> example;
            // No argument or an unknown name prints the names joined by '|' and exits with 2.
            if (args.Length == 0 || !Examples.TryGetValue(args[0], out example))
            {
                Console.Error.WriteLine("usage: Cylarel.Examples.exe " + string.Join("|", Examples.Keys) + " [arguments]");
                return 2;
            }

            // The whole array, name included, is passed on, so each example reads its own
            // arguments from index 1.
            example(args);
            return 0;
        }
    }
}
