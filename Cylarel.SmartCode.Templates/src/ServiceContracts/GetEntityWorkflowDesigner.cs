/*
 * Writes the designer part of a partial class Get{alias}Workflow. It contains an
 * InitializeComponent method that builds a workflow: one ConditionalExecuteActivity wrapping a
 * CodeActivity that selects the record, with three rule sets attached by name. It also declares
 * the two fields that method assigns. The file is named ClassName plus ".Designer.cs" and goes to
 * the service's BusinessWorkflows folder when a Domain is set. The event handler and the rule sets
 * are referenced here but not written, so they must exist in the class's other part.
 */
using SmartCode.Template;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    /// <summary>
    /// Generates a C# class that represents the service implementation get request business workflow designer.
    /// </summary>
    public class GetEntityWorkflowDesigner : TableTemplateBase
    {
        public GetEntityWorkflowDesigner()
        {
            createFile = true;
            description = "Generates a C# class that represents the service implementation get request business workflow designer.";
            name = "Service Get Request Workflow Designer";
        }

        public override string OutputFileName
        {
            get { return ClassName + ".Designer.cs"; }
        }

        private string ClassName
        {
            get { return string.Format("Get{0}Workflow", SingularAlias); }
        }

        public override string OutputFolder
        {
            get
            {
                if (Domain != null)
                {
                    return string.Format("{0}.{1}.Service\\BusinessWorkflows", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set { base.OutputFolder = value; }
        }

        public override void ProduceCode()
        {
            // These usings let the field declarations at 212 and 213 use short type names;
            // InitializeComponent itself uses fully qualified names.
            WriteLine("using System.Workflow.Activities;");
            WriteLine("using Cylarel.Framework.Workflow.Activities;");
            WriteLine();
            WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    partial class Get{0}Workflow", SingularAlias);
            WriteLine("    {");
            WriteLine("        #region Designer generated code");
            WriteLine();
            WriteLine("        /// <summary> ");
            WriteLine("        /// Required method for Designer support - do not modify ");
            WriteLine("        /// the contents of this method with the code editor.");
            WriteLine("        /// </summary>");
            WriteLine("        [System.Diagnostics.DebuggerNonUserCode]");
            WriteLine("        private void InitializeComponent()");
            WriteLine("        {");
            // Windows Workflow Foundation accepts changes to a composite activity's children only
            // while CanModifyActivities is true, so the generated code sets it first and resets it
            // at 207 after the tree is built.
            WriteLine("            this.CanModifyActivities = true;");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference3 = new System.Workflow.Activities.Rules.RuleSetReference();");
            WriteLine("            this.Select{0}Record = new System.Workflow.Activities.CodeActivity();", SingularAlias);
            WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            WriteLine("            // ");
            WriteLine("            // Select{0}Record", SingularAlias);
            WriteLine("            // ");
            WriteLine("            this.Select{0}Record.Name = \"Select{0}Record\";", SingularAlias);
            // The generated class compiles only if the other partial part declares a method named
            // Select{alias}Record_ExecuteCode with the EventHandler signature.
            WriteLine("            this.Select{0}Record.ExecuteCode += new System.EventHandler(this.Select{0}Record_ExecuteCode);", SingularAlias);
            WriteLine("            // ");
            WriteLine("            // ConditionalExecute");
            WriteLine("            // ");
            // The select activity becomes a child of ConditionalExecute, which is added to the
            // workflow at 205. The select therefore runs inside the conditional activity and not
            // directly under the workflow.
            WriteLine("            this.ConditionalExecute.Activities.Add(this.Select{0}Record);", SingularAlias);
            WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
            // Rule sets are referenced only by name and resolved when the workflow runs, so these
            // three names must match the rule set names defined for the workflow.
            WriteLine("            rulesetreference1.RuleSetName = \"PostConditionRuleSet\";");
            WriteLine("            this.ConditionalExecute.PostConditionRules = rulesetreference1;");
            WriteLine("            rulesetreference2.RuleSetName = \"PostProcessRuleSet\";");
            WriteLine("            this.ConditionalExecute.PostProcessRules = rulesetreference2;");
            WriteLine("            rulesetreference3.RuleSetName = \"PreConditionRuleSet\";");
            WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference3;");
            WriteLine("            // ");
            WriteLine("            // Get{0}Workflow", SingularAlias);
            WriteLine("            // ");
            WriteLine("            this.Activities.Add(this.ConditionalExecute);");
            WriteLine("            this.Name = \"Get{0}Workflow\";", SingularAlias);
            WriteLine("            this.CanModifyActivities = false;");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            // These field names must match the identifiers that InitializeComponent assigns.
            WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
            WriteLine("        private CodeActivity Select{0}Record;", SingularAlias);
            WriteLine("    }");
            WriteLine("}");
        }
    }
}
