/*
 * Writes the .rules XML for the Get<Alias>Workflow that the remove workflow calls. Its
 * PreConditionRuleSet checks the required key columns on the workflow itself. Its
 * PostProcessRuleSet turns DataAccessSelectResponse into GetResponse. Its PostConditionRuleSet is
 * written with no rules.
 */
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
    public class GetEntityWorkflowRules : RulesTemplateBase
    {
        #region Constructor

        public GetEntityWorkflowRules()
        {
            createFile = true;
            description = "Generates a C# class that represents the service implementation get request business workflow rules.";
            name = "Service Get Request Workflow Rules";
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            get { return string.Format("Get{0}Workflow.rules", SingularAlias); }
        }

        #endregion

        #region Methods

        public override void ProduceCode()
        {
            WriteLine(@"<RuleDefinitions xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/workflow"">");
            WriteLine("	<RuleDefinitions.RuleSets>");
            WriteRuleSetStart("PreConditionRuleSet");
            // Passing null puts each check on the workflow's own key property. A key column that
            // is not required, or whose type is not string, Guid, DateTime or byte array, adds no
            // rule.
            foreach (Column column in Table.PrimaryKeyColumns())
            {
                WriteObjectPropertyExistsRule(column, null);
            }
            WriteRuleSetEnd();
            WriteRuleSetStart("PostProcessRuleSet");
            // Emits this.GetResponse =
            // <BaseNamespace>.<ServiceName>.Service.Converters.<Alias>EntityConverter.To<Alias>(this.DataAccessSelectResponse).
            // For SingularAlias Customer, this calls CustomerEntityConverter.ToCustomer.
            WriteAssignRule("AssignGetResponse", "GetResponse", string.Format("{0}.{1}.Service.Converters.{2}EntityConverter", BaseNamespace, ServiceName, SingularAlias), "To" + SingularAlias, "DataAccessSelectResponse");
            WriteRuleSetEnd();
            WriteRuleSetStart("PostConditionRuleSet");
            WriteRuleSetEnd();
            WriteLine("	</RuleDefinitions.RuleSets>");
            WriteLine("</RuleDefinitions>");
        }

        #endregion
    }
}
