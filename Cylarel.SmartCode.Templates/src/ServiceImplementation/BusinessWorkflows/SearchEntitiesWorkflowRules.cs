 
/*
 * Generates a workflow rules XML document for a search service with three rule sets. The
 * precondition set checks that SearchRequest exists. The pre-process set converts SearchRequest
 * into DataAccessSearchRequest, and the post-process set converts DataAccessSearchResponse back
 * into SearchResponse. Converter type names are built from the base namespace, service name and
 * aliases.
 */
using SmartCode.Model;
using SmartCode.Template;
 
namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
    public partial class SearchEntitiesWorkflowRules : RulesTemplateBase
    {
        #region Constructor

        public SearchEntitiesWorkflowRules()
        {
            createFile = true;
            description = "Generates a C# class that represents the service implementation search request business workflow rules.";
            name = "Service Search Request Workflow Rules";
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            // With PluralAlias "Orders", this yields "SearchOrdersWorkflow.rules".
            get { return ClassName + ".rules"; }
        }

        private string ClassName
        {
            get { return string.Format("Search{0}Workflow", PluralAlias); }
        }

        #endregion

        #region Methods

        public override void ProduceCode()
        {
            // The trailing dot lets a converter class name be appended directly, e.g.
            // "Base.Shop.Service.Converters.OrderEntityConverter".
            string converters = string.Format("{0}.{1}.Service.Converters.", BaseNamespace, ServiceName);

            WriteLine(@"<RuleDefinitions xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/workflow"">");
            WriteLine("	<RuleDefinitions.RuleSets>");
            // Each rule set is closed with WriteRuleSetEnd before the next one opens.
            WriteRuleSetStart("PreConditionRuleSet");
            WriteWorkflowPropertyExistsRule("SearchRequest");
            WriteRuleSetEnd();
            WriteRuleSetStart("PreProcessRuleSet");
            // Passes SearchRequest through the singular converter's From...SearchRequest method.
            WriteAssignRule("AssignSearchRequest", "DataAccessSearchRequest", converters + SingularAlias + "SearchEntityConverter", "From" + SingularAlias + "SearchRequest", "SearchRequest");
            WriteRuleSetEnd();
            WriteRuleSetStart("PostProcessRuleSet");
            // The plural alias names the To method, e.g. "ToOrders".
            WriteAssignRule("AssignSearchResponse", "SearchResponse", converters + SingularAlias + "EntityConverter", "To" + PluralAlias, "DataAccessSearchResponse");
            WriteRuleSetEnd();
            WriteLine("	</RuleDefinitions.RuleSets>");
            WriteLine("</RuleDefinitions>");
        }

        #endregion
    }
}
