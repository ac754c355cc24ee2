/*
 * Runs a one-activity sequence workflow through the shared synchronous runtime with a Person input
 * and prints the result's status and output parameters.
 */
namespace Cylarel.Examples
{
    using System;
    using System.Collections.Generic;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using Cylarel.Framework.Workflow;

    /// <summary>
    ///   Part 007: a small workflow run through the synchronous workflow runtime.
    /// </summary>
    public static class WorkflowExample
    {
        public class GreetingWorkflow : SequenceActivity
        {
            public string Person { get; set; }

            public string Greeting { get; private set; }

            protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
            {
                // Greeting is set before base.Execute runs the sequence, so for Person "alice" it
                // reads "Hello, alice!".
                Greeting = "Hello, " + Person + "!";
                return base.Execute(executionContext);
            }
        }

        public static void Run(string[] args)
        {
            // The key names the workflow's Person property, which receives the input.
            Dictionary<string, object> inputs = new Dictionary<string, object> { { "Person", "alice" } };

            WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(typeof(GreetingWorkflow), inputs);

            Console.WriteLine("Status: " + result.WorkflowStatus);
            foreach (KeyValuePair<string, object> output in result.OutputParameters)
            {
                Console.WriteLine("  " + output.Key + " = " + output.Value);
            }

            // The shared runtime is disposed only after the result has been printed.
            SynchronousWorkflowRuntime.Current.Dispose();
        }
    }
}
