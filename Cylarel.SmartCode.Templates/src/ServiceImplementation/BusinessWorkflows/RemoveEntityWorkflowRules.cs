/*
 * Writes Remove<Alias>Workflow.rules with the two rule set names that the generated remove
 * workflow designer references. PreConditionRuleSet checks the required key columns on the
 * workflow. ValidateAuthorizationPreConditionRuleSet holds the CheckCanRemove rule.
 */
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
    public class RemoveEntityWorkflowRules : RulesTemplateBase
    {
        #region Constructor

        public RemoveEntityWorkflowRules()
        {
            createFile = true;
            description = "Generates a C# class that represents the service implementation remove request business workflow rules.";
            name = "Service Remove Request Workflow Rules";
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            get { return string.Format("Remove{0}Workflow.rules", SingularAlias); }
        }

        #endregion

        #region Methods

        public override void ProduceCode()
        {
            WriteLine(@"<RuleDefinitions xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/workflow"">");
            WriteLine("	<RuleDefinitions.RuleSets>");
            WriteRuleSetStart("PreConditionRuleSet");
            foreach (Column column in Table.PrimaryKeyColumns())
            {
                WriteObjectPropertyExistsRule(column, null);
            }
            WriteRuleSetEnd();
            WriteRuleSetStart("ValidateAuthorizationPreConditionRuleSet");
            // This writes nothing unless the table has a Boolean CanWrite column. In that case the
            // set is left empty but is still written, because the designer names it.
            WriteCanWriteRule("CheckCanRemove");
            WriteRuleSetEnd();
            WriteLine("	</RuleDefinitions.RuleSets>");
            WriteLine("</RuleDefinitions>");
        }

        #endregion
    }
}
