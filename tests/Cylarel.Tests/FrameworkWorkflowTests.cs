/*
 * Runs Windows Workflow Foundation activities through
 * SynchronousWorkflowRuntime.Current.ExecuteWorkflow, passing inputs as a name-to-value dictionary
 * and reading status, outputs and exception from the WorkflowExecutionResult. The nested workflows
 * cover plain completion and termination, and a ConditionalExecuteActivity guarded by rule sets
 * built in code from delegate-backed Condition and Action classes. They also cover a
 * SynchronousWorkflowActivity that runs another workflow through property bindings. The last two
 * tests check the execution service's error when the manual scheduler is absent, and that the
 * shared runtime runs again after Dispose.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using System.Workflow.ComponentModel;
    using System.Workflow.Runtime;
    using Cylarel.Framework.Workflow;
    using Cylarel.Framework.Workflow.Activities;
    using Cylarel.Framework.Workflow.RuntimeServices;
    using Xunit;

    public class FrameworkWorkflowTests
    {
        public class AddWorkflow : SequenceActivity
        {
            public int Left { get; set; }

            public int Right { get; set; }

            public int Sum { get; private set; }

            /// <summary>
            /// A negative Right throws before base.Execute, so the run ends Terminated with this
            /// exception. Otherwise Sum is set first and comes back as an output, for example 2 + 3
            /// giving 5.
            /// </summary>
            protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
            {
                if (Right < 0)
                {
                    throw new InvalidOperationException("negative");
                }

                Sum = Left + Right;
                return base.Execute(executionContext);
            }
        }

        /// <summary>
        ///   A workflow whose ConditionalExecute child runs the workflow's rule sets around a recording step.
        /// </summary>
        public class GuardedWorkflow : SequenceActivity
        {
            public GuardedWorkflow()
            {
                ConditionalExecute = new ConditionalExecuteActivity();
                ConditionalExecute.PreProcessRules = new RuleSetReference("PreProcessRuleSet");
                ConditionalExecute.PostProcessRules = new RuleSetReference("PostProcessRuleSet");
                ConditionalExecute.PostConditionRules = new RuleSetReference("");
                // Step receives the workflow's own Log list instance, so its entry appears in the
                // Log output.
                ConditionalExecute.Activities.Add(new Step { Log = Log });
                Activities.Add(ConditionalExecute);

                RuleDefinitions rules = new RuleDefinitions();
                // When Skip is true, the pre-process rule sets SkipExecution, so neither the step
                // nor the post-process rules run. Otherwise the rule's else branch logs that it
                // passed.
                rules.RuleSets.Add(RuleSetOf("PreProcessRuleSet", w => w.Skip, w => w.ConditionalExecute.SkipExecution = true));
                // A null Name adds a validation item, which ends the run in ValidationException;
                // with a Name set, the pass is logged instead.
                rules.RuleSets.Add(RuleSetOf("PostProcessRuleSet", w => w.Name == null, w => w.ConditionalExecute.ValidationItems.Add("Name is required.")));
                // The rule set references above are resolved by name against the definitions
                // attached here.
                SetValue(RuleDefinitions.RuleDefinitionsProperty, rules);
            }

            public bool Skip { get; set; }

            /// <summary>
            /// Created along with the workflow and returned as the output named Log.
            /// </summary>
            public List<string> Log { get; } = new List<string>();

            public ConditionalExecuteActivity ConditionalExecute { get; private set; }
        }

        public class Step : Activity
        {
            public List<string> Log { get; set; }

            protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
            {
                Log.Add("step");
                // Closes at once, so the parent sequence moves straight on.
                return ActivityExecutionStatus.Closed;
            }
        }

        public class OrderRequest
        {
            public int Id { get; set; }
        }

        public class GetOrderWorkflow : SequenceActivity
        {
            public int Id { get; set; }

            public string GetResponse { get; set; }

            protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
            {
                // A negative Id throws, and the calling workflow terminates with this exception.
                if (Id < 0)
                {
                    throw new InvalidOperationException("no order " + Id);
                }

                GetResponse = "order " + Id;
                return base.Execute(executionContext);
            }
        }

        /// <summary>
        ///   Built as the generated Update workflows are: a SynchronousWorkflowActivity runs the Get workflow with the
        ///   request's key and binds its response to the workflow's own.
        /// </summary>
        public class UpdateOrderWorkflow : SequenceActivity
        {
            /// <summary>
            /// At run time, the activity copies UpdateRequest.Id into the target's Id and copies
            /// the target's GetResponse back into UpdateResponse.
            /// </summary>
            public UpdateOrderWorkflow()
            {
                SynchronousWorkflowActivity getUpdatedOrder = new SynchronousWorkflowActivity();
                getUpdatedOrder.Name = "GetUpdatedOrder";
                getUpdatedOrder.PropertyBindings.Add(Binding("Id", "UpdateRequest.Id"));
                getUpdatedOrder.PropertyBindings.Add(Binding("GetResponse", "UpdateResponse"));
                getUpdatedOrder.TargetWorkflow = typeof(GetOrderWorkflow);
                Activities.Add(getUpdatedOrder);
                // This name matches the ActivityBind name used in Binding, which is how the bind
                // paths find this workflow.
                Name = "UpdateOrderWorkflow";
            }

            public OrderRequest UpdateRequest { get; set; }

            public string UpdateResponse { get; set; }

            /// <summary>
            /// Links one parameter of the target workflow to a path on this workflow.
            /// </summary>
            private static WorkflowParameterBinding Binding(string parameterName, string path)
            {
                ActivityBind activityBind = new ActivityBind();
                activityBind.Name = "UpdateOrderWorkflow";
                activityBind.Path = path;
                WorkflowParameterBinding binding = new WorkflowParameterBinding();
                binding.ParameterName = parameterName;
                binding.SetBinding(WorkflowParameterBinding.ValueProperty, activityBind);
                return binding;
            }
        }

        /// <summary>
        /// Lets rules be written as delegates; ThisObject is the workflow the rule set runs
        /// against.
        /// </summary>
        private class Condition : RuleCondition
        {
            public Func<GuardedWorkflow, bool> Test { get; set; }

            public override bool Evaluate(RuleExecution execution)
            {
                return Test((GuardedWorkflow)execution.ThisObject);
            }
        }

        private class Action : RuleAction
        {
            public Action<GuardedWorkflow> Run { get; set; }

            public override void Execute(RuleExecution context)
            {
                Run((GuardedWorkflow)context.ThisObject);
            }
        }

        /// <summary>
        /// Builds a one-rule set whose then branch runs the given action and whose else branch logs
        /// "&lt;name&gt; passed".
        /// </summary>
        private static RuleSet RuleSetOf(string name, Func<GuardedWorkflow, bool> condition, Action<GuardedWorkflow> then)
        {
            Rule rule = new Rule(name + "Rule") { Condition = new Condition { Test = condition } };
            rule.ThenActions.Add(new Action { Run = then });
            rule.ElseActions.Add(new Action { Run = w => w.Log.Add(name + " passed") });
            RuleSet ruleSet = new RuleSet(name);
            ruleSet.Rules.Add(rule);
            return ruleSet;
        }

        private static WorkflowExecutionResult Run(Type workflowType, Dictionary<string, object> inputs)
        {
            // Several tests pass null inputs, leaving every property at its default.
            return SynchronousWorkflowRuntime.Current.ExecuteWorkflow(workflowType, inputs);
        }

        [Fact]
        public void WorkflowCompletesWithItsOutputsAndAThrowingOneIsTerminated()
        {
            WorkflowExecutionResult completed = Run(typeof(AddWorkflow), new Dictionary<string, object> { { "Left", 2 }, { "Right", 3 } });

            Assert.Equal(WorkflowStatuses.Completed, completed.WorkflowStatus);
            Assert.Equal(5, completed.OutputParameters["Sum"]);
            Assert.Null(completed.WorkflowException);

            // Left is omitted and keeps its default; Right of -1 triggers the throw.
            WorkflowExecutionResult terminated = Run(typeof(AddWorkflow), new Dictionary<string, object> { { "Right", -1 } });

            Assert.Equal(WorkflowStatuses.Terminated, terminated.WorkflowStatus);
            Assert.Equal("negative", Assert.IsType<InvalidOperationException>(terminated.WorkflowException).Message);
        }

        [Fact]
        public void ConditionalExecuteRunsItsChildrenAndPostRulesUnlessSkipped()
        {
            WorkflowExecutionResult ran = Run(typeof(GuardedWorkflow), new Dictionary<string, object> { { "Name", "order" } });

            Assert.Equal(WorkflowStatuses.Completed, ran.WorkflowStatus);
            // The order shows pre-process rules, then the child step, then post-process rules.
            Assert.Equal(new[] { "PreProcessRuleSet passed", "step", "PostProcessRuleSet passed" }, (List<string>)ran.OutputParameters["Log"]);

            WorkflowExecutionResult skipped = Run(typeof(GuardedWorkflow), new Dictionary<string, object> { { "Skip", true } });

            Assert.Equal(WorkflowStatuses.Completed, skipped.WorkflowStatus);
            // With Skip set, the log stays empty: the pre-process then branch logs nothing, and
            // nothing after it runs.
            Assert.Empty((List<string>)skipped.OutputParameters["Log"]);
        }

        [Fact]
        public void RuleThatAddsAValidationItemEndsInValidationException()
        {
            // No inputs leaves Name null, so the post-process rule adds a validation item.
            WorkflowExecutionResult result = Run(typeof(GuardedWorkflow), null);

            Assert.Equal(WorkflowStatuses.Terminated, result.WorkflowStatus);
            ValidationException error = Assert.IsType<ValidationException>(result.WorkflowException);
            Assert.Equal(new[] { "Name is required." }, error.ValidationItems);
            // The message is a header line followed by each item prefixed with " - " on its own
            // line.
            Assert.Equal(
                "The request failed validation:" + Environment.NewLine + " - Name is required." + Environment.NewLine,
                error.Message);
        }

        [Fact]
        public void SynchronousWorkflowActivityRunsItsTargetThroughTheBindings()
        {
            // Id 7 flows through the bindings into GetOrderWorkflow, and "order 7" flows back as
            // UpdateResponse.
            WorkflowExecutionResult updated = Run(typeof(UpdateOrderWorkflow), new Dictionary<string, object> { { "UpdateRequest", new OrderRequest { Id = 7 } } });

            Assert.Equal(WorkflowStatuses.Completed, updated.WorkflowStatus);
            Assert.Equal("order 7", updated.OutputParameters["UpdateResponse"]);

            WorkflowExecutionResult failed = Run(typeof(UpdateOrderWorkflow), new Dictionary<string, object> { { "UpdateRequest", new OrderRequest { Id = -1 } } });

            Assert.Equal(WorkflowStatuses.Terminated, failed.WorkflowStatus);
            // The child workflow's exception becomes the parent's termination cause.
            Assert.Equal("no order -1", Assert.IsType<InvalidOperationException>(failed.WorkflowException).Message);
        }

        [Fact]
        public void ExecutionServiceWithoutTheManualSchedulerSaysWhatIsMissing()
        {
            // A bare runtime without the manual scheduler service, which the execution service
            // needs in order to run a workflow.
            using (WorkflowRuntime runtime = new WorkflowRuntime())
            using (SynchronousWorkflowExecutionService service = new SynchronousWorkflowExecutionService())
            {
                runtime.AddService(service);

                // Assert.Throws matches the exact type, so the service must throw System.Exception
                // itself, not a subclass.
                Exception error = Assert.Throws<Exception>(() => service.ExecuteWorkflow(typeof(AddWorkflow), null));

                Assert.Equal("The service System.Workflow.Runtime.Hosting.ManualWorkflowSchedulerService has not been added to the workflow runtime.", error.Message);
            }
        }

        [Fact]
        public void RuntimeDisposesAfterARunAndStartsAgain()
        {
            Run(typeof(AddWorkflow), null);

            // Disposes the shared Current runtime; the next Run must still complete.
            SynchronousWorkflowRuntime.Current.Dispose();

            Assert.Equal(WorkflowStatuses.Completed, Run(typeof(AddWorkflow), null).WorkflowStatus);
        }
    }
}
