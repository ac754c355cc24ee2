/*
 * Drives CodeWorkflow through its phases to check the rule framework. Each Initialize…Rules event
 * is where its rule set can be filled; the rules then run, and failures are gathered into a
 * RuleException. That exception's message starts with a fixed sentence and lists each failed
 * rule's message. The tests also cover phase order with a child workflow, halting and skipping
 * rules, rule sets being read-only outside their event, and AssignPropertyValueRule writing this
 * test instance's Status property by name.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Collections.Generic;
    using Cylarel.Framework.Business.Rules;
    using Cylarel.Framework.Business.Workflows;
    using Xunit;

    public class FrameworkBusinessTests
    {
        /// <summary>
        /// Written by AssignPropertyValueRule, found through its name, in the last test.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Builds a fresh workflow and adds the rule during the preprocess initialize event, where
        /// the set accepts additions. It returns the RuleException that Start threw, or null when
        /// the run finished. The as cast also turns any other exception type into null.
        /// </summary>
        private static RuleException Run(Func<Rule> createRule)
        {
            CodeWorkflow workflow = new CodeWorkflow();
            // createRule is called inside the handler, so the rule is created at the moment the
            // set is open for additions.
            workflow.InitializePreprocessRules += (s, e) => workflow.PreprocessRules.Add(createRule());

            return Record.Exception(() => workflow.Start()) as RuleException;
        }

        private static void AssertPassesAndFails(Func<Rule> passing, Func<Rule> failing, string failureText)
        {
            Assert.Null(Run(passing));
            // A failing rule must throw, so Run returns non-null here; failureText is a fragment
            // of that rule's default message.
            Assert.Contains(failureText, Run(failing).Message);
        }

        [Fact]
        public void FailingRuleRaisesRuleExceptionWithItsDefaultMessage()
        {
            CodeWorkflow workflow = new CodeWorkflow();
            workflow.InitializePreconditionRules += (s, e) => workflow.PreconditionRules.Add(new IsTrueRule(false));

            RuleException error = Assert.Throws<RuleException>(() => workflow.Start());

            // The message carries the failing rule's default text after the general opening
            // sentence checked below.
            Assert.Contains("IsTrue rule failed to validate.", error.Message);
            Assert.StartsWith("One or more rules failed to validate.", error.Message);
        }

        [Fact]
        public void EachRuleTypePassesAndFails()
        {
            AssertPassesAndFails(() => new IsTrueRule(true), () => new IsTrueRule(false), "IsTrue rule");
            AssertPassesAndFails(() => new IsFalseRule(false), () => new IsFalseRule(true), "IsFalse rule");
            AssertPassesAndFails(() => new IsEqualToRule<int>(3, 3), () => new IsEqualToRule<int>(3, 4), "Values are not equal");
            AssertPassesAndFails(() => new IsNotEqualToRule<string>("a", "b"), () => new IsNotEqualToRule<string>("a", "a"), "Values are equal");
            // These lines check boundaries: 4 > 4 and 4 < 4 both fail, while 4 <= 4 passes.
            AssertPassesAndFails(() => new IsGreaterThanRule<int>(5, 4), () => new IsGreaterThanRule<int>(4, 4), "IsGreaterThan rule");
            AssertPassesAndFails(() => new IsLessThanRule<int>(3, 4), () => new IsLessThanRule<int>(4, 4), "IsLessThan rule");
            AssertPassesAndFails(() => new IsLessThanOrEqualToRule<int>(4, 4), () => new IsLessThanOrEqualToRule<int>(5, 4), "less than or equal");
            AssertPassesAndFails(() => new IsNotNullRule<object>(new object()), () => new IsNotNullRule<object>(null), "IsNotNull rule");
            // Lists are compared by content: two separate {1, 2} instances pass, while {1, 3}
            // against {1, 2} fails.
            AssertPassesAndFails(
                () => new IsListEqualToRule<List<int>>(new List<int> { 1, 2 }, new List<int> { 1, 2 }),
                () => new IsListEqualToRule<List<int>>(new List<int> { 1, 2 }, new List<int> { 1, 3 }),
                "Values are not equal");
        }

        [Fact]
        public void RuleExceptionListsEveryFailedRuleAndItsOwnMessage()
        {
            CodeWorkflow workflow = new CodeWorkflow();
            workflow.InitializePostConditionRules += (s, e) =>
            {
                workflow.PostConditionRules.Add(new IsTrueRule(false, "first"));
                workflow.PostConditionRules.Add(new IsNotNullRule<string>(null, "second"));
            };

            RuleException error = Assert.Throws<RuleException>(() => workflow.Start());

            // Both failures are reported in the order the rules were added, and the message joins
            // their texts with new lines.
            Assert.Equal(new[] { "first", "second" }, error.RuleMessages);
            Assert.Contains("first" + Environment.NewLine + "second", error.Message);
        }

        [Fact]
        public void HaltingRuleStopsTheRulesAfterIt()
        {
            CodeWorkflow workflow = new CodeWorkflow();
            workflow.InitializePreconditionRules += (s, e) =>
            {
                // The third argument makes this rule halting: once it fails, the second rule is
                // not evaluated, so only "halted" is reported.
                workflow.PreconditionRules.Add(new IsTrueRule(false, "halted", true));
                workflow.PreconditionRules.Add(new IsTrueRule(false, "never"));
            };

            RuleException error = Assert.Throws<RuleException>(() => workflow.Start());

            Assert.Equal(new[] { "halted" }, error.RuleMessages);
        }

        [Fact]
        public void PhasesRunInOrderWithChildrenBeforeTheParentsCode()
        {
            List<string> log = new List<string>();
            CodeWorkflow parent = new CodeWorkflow();
            CodeWorkflow child = new CodeWorkflow();
            // Registering the child under a name lets Find return that same instance at the end.
            parent.ChildWorkflows.Add(child, "child");
            parent.Initialize += (s, e) => log.Add("parent initialize");
            child.Initialize += (s, e) => log.Add("child initialize");
            parent.InitializePreconditionRules += (s, e) => log.Add("precondition");
            parent.InitializePreprocessRules += (s, e) => log.Add("preprocess");
            child.ExecuteCode += (s, e) => log.Add("child code");
            parent.ExecuteCode += (s, e) => log.Add("parent code");
            parent.InitializePostProcessRules += (s, e) => log.Add("postprocess");
            parent.InitializePostConditionRules += (s, e) => log.Add("postcondition");
            parent.Processed += (s, e) => log.Add("processed");

            // Started twice. Initialize handlers fire only on the first Start, while the
            // rule-initialize, execute and processed phases repeat on each run. Within the execute
            // phase, the child's code runs before the parent's.
            parent.Start();
            parent.Start();

            string[] run = { "precondition", "preprocess", "child code", "parent code", "postprocess", "postcondition", "processed" };
            List<string> expected = new List<string> { "parent initialize", "child initialize" };
            expected.AddRange(run);
            expected.AddRange(run);
            Assert.Equal(expected, log);
            Assert.Same(child, parent.ChildWorkflows.Find("child"));
        }

        [Fact]
        public void SkipRuleCancelsQuietlyAndALaterStartRunsAgain()
        {
            bool skip = true;
            int processed = 0;
            CodeWorkflow workflow = new CodeWorkflow();
            // The handler reads skip when the event fires, so changing the local changes the
            // second run.
            workflow.InitializePreconditionRules += (s, e) => workflow.PreconditionRules.Add(new ConditionalSkipRule(skip));
            workflow.Processed += (s, e) => processed++;

            // An applying skip rule ends the run quietly: no exception is thrown and Processed
            // does not fire.
            workflow.Start();
            Assert.Equal(0, processed);

            skip = false;
            workflow.Start();
            Assert.Equal(1, processed);
        }

        [Fact]
        public void RuleSetsAreReadOnlyOutsideTheirInitializeEvent()
        {
            CodeWorkflow workflow = new CodeWorkflow();
            // Adding to PostProcessRules during ExecuteCode is outside that set's initialize
            // event, so Start throws RuleSetIsReadOnlyException.
            workflow.ExecuteCode += (s, e) => workflow.PostProcessRules.Add(new IsTrueRule(true));

            // Outside any event, the set rejects additions straight away.
            Assert.Throws<RuleSetIsReadOnlyException>(() => workflow.PreconditionRules.Add(new IsTrueRule(true)));
            RuleSetIsReadOnlyException error = Assert.Throws<RuleSetIsReadOnlyException>(() => workflow.Start());
            Assert.Contains("read-only", error.Message);
        }

        [Fact]
        public void AssignPropertyValueRuleSetsItsOwnersPropertyAndRejectsAWrongType()
        {
            CodeWorkflow workflow = new CodeWorkflow();
            workflow.InitializePostProcessRules += (s, e) =>
                workflow.PostProcessRules.Add(new AssignPropertyValueRule<FrameworkBusinessTests, string>(this, "Status", "done"));

            workflow.Start();

            Assert.Equal("done", Status);
            // The property type is checked at construction: an int value for the string Status
            // gives ArgumentException naming System.Int32, and an unknown property name gives
            // ArgumentOutOfRangeException.
            ArgumentException wrongType = Assert.Throws<ArgumentException>(() => new AssignPropertyValueRule<FrameworkBusinessTests, int>(this, "Status", 1));
            Assert.Contains("System.Int32", wrongType.Message);
            Assert.Throws<ArgumentOutOfRangeException>(() => new AssignPropertyValueRule<FrameworkBusinessTests, string>(this, "Missing", "x"));
        }
    }
}
