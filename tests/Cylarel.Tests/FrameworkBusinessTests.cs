namespace Cylarel.Tests
{
    using System;
    using Cylarel.Framework.Business.Rules;
    using Cylarel.Framework.Business.Workflows;
    using Xunit;

    public class FrameworkBusinessTests
    {
        [Fact]
        public void FailingRuleRaisesRuleExceptionWithItsDefaultMessage()
        {
            CodeWorkflow workflow = new CodeWorkflow();
            workflow.InitializePreconditionRules += (s, e) => workflow.PreconditionRules.Add(new IsTrueRule(false));

            RuleException error = Assert.Throws<RuleException>(() => workflow.Start());

            Assert.Contains("IsTrue rule failed to validate.", error.Message);
            Assert.StartsWith("One or more rules failed to validate.", error.Message);
        }
    }
}
