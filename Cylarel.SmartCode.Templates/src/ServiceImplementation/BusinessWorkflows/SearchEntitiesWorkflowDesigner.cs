/*
 * Writes the designer half of the partial Search{Plural}Workflow class. The generated
 * InitializeComponent creates a CodeActivity named Search{Singular}Records and hooks its
 * ExecuteCode event to Search{Singular}Records_ExecuteCode. It places that activity inside a
 * ConditionalExecuteActivity, attaches three rule sets to it by name, and adds it as the
 * workflow's only child. The event handler and the named rule sets are not written here, so the
 * code partial and rule definitions must supply them with exactly these names. The class name uses
 * PluralAlias while the activity names use SingularAlias.
 */
using System;
using SmartCode.Model;
using Cylarel.SmartCode.Templates.StoredProcedures;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
    /// <summary>
    /// The <see cref="SearchEntitiesWorkflowDesigner"/> class is used
    /// to generate the Service implementation search request business workflow designer.
    /// </summary>
    public class SearchEntitiesWorkflowDesigner : TableTemplateBase
    {
        #region Name/Description

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchEntitiesWorkflowDesigner"/> class.
        /// </summary>
        public SearchEntitiesWorkflowDesigner()
        {
            createFile = true;

            description = "Generates a C# class that represents the service implementation search request business workflow designer.";
            name = "Service Search Request Workflow Designer";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the output file.
        /// </summary>
        /// <value>The name of the output file.</value>
        public override string OutputFileName
        {
            get
            {
                // The ".Designer.cs" suffix lets this file sit beside the code file of the same
                // partial class, for example SearchCustomersWorkflow.Designer.cs.
                return ClassName + ".Designer.cs";
            }
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <value>The name of the class.</value>
        private string ClassName
        {
            get
            {
                // ProduceCode repeats this "Search{0}Workflow" pattern for the class name and the
                // workflow Name instead of reading this property, so a change here must be made
                // there too.
                return string.Format("Search{0}Workflow", PluralAlias);
            }
        }

        /// <summary>
        /// Gets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                if (Domain != null)
                {
                    // Uses the same folder as the other business workflow templates, so both
                    // halves of the partial class land together.
                    return string.Format("{0}.{1}.Service\\BusinessWorkflows", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Produces the code.
        /// </summary>
        public override void ProduceCode()
        {
            WriteLine("using System.Workflow.Activities;");
            // These using lines let the field declarations at the end use the short names
            // ConditionalExecuteActivity and CodeActivity.
            WriteLine("using Cylarel.Framework.Workflow.Activities;");
            WriteLine();
            WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
            WriteLine("{");

            // No access modifier is written, so the class takes its accessibility from the code
            // partial. The PluralAlias name must match the one used there.
            WriteLine("    partial class Search{0}Workflow", PluralAlias);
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
            // The workflow's child activities are built only while CanModifyActivities is true,
            // and it is set back to false at the end.
            WriteLine("            this.CanModifyActivities = true;");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference3 = new System.Workflow.Activities.Rules.RuleSetReference();");
            // Activity names use SingularAlias, so the handler the code partial must define is
            // named Search{Singular}Records_ExecuteCode, for example
            // SearchCustomerRecords_ExecuteCode.
            WriteLine("            this.Search{0}Records = new System.Workflow.Activities.CodeActivity();", SingularAlias);
            WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            WriteLine("            // ");
            WriteLine("            // Search{0}Records", SingularAlias);
            WriteLine("            // ");
            WriteLine("            this.Search{0}Records.Name = \"Search{0}Records\";", SingularAlias);
            // This hook only compiles if the code partial declares a method with this exact name
            // and an EventHandler signature.
            WriteLine("            this.Search{0}Records.ExecuteCode += new System.EventHandler(this.Search{0}Records_ExecuteCode);", SingularAlias);
            WriteLine("            // ");
            WriteLine("            // ConditionalExecute");
            WriteLine("            // ");
            // The code activity is nested inside ConditionalExecute rather than added to the
            // workflow directly, so it runs under that activity.
            WriteLine("            this.ConditionalExecute.Activities.Add(this.Search{0}Records);", SingularAlias);
            WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
            // The three rule sets are referred to by name only, so PostProcessRuleSet,
            // PreConditionRuleSet and PreProcessRuleSet must match the rule definitions available
            // to this workflow.
            WriteLine("            rulesetreference1.RuleSetName = \"PostProcessRuleSet\";");
            WriteLine("            this.ConditionalExecute.PostProcessRules = rulesetreference1;");
            WriteLine("            rulesetreference2.RuleSetName = \"PreConditionRuleSet\";");
            WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference2;");
            WriteLine("            rulesetreference3.RuleSetName = \"PreProcessRuleSet\";");
            WriteLine("            this.ConditionalExecute.PreProcessRules = rulesetreference3;");
            WriteLine("            // ");
            WriteLine("            // Search{0}Workflow", PluralAlias);
            WriteLine("            // ");
            // ConditionalExecute is the workflow's only top-level activity.
            WriteLine("            this.Activities.Add(this.ConditionalExecute);");
            WriteLine("            this.Name = \"Search{0}Workflow\";", PluralAlias);
            WriteLine("            this.CanModifyActivities = false;");
            WriteLine("        }");

            WriteLine();
            WriteLine("        #endregion");

            WriteLine();
            // These fields are declared after InitializeComponent but are assigned inside it, so
            // they stay null until the constructor has called it.
            WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
            WriteLine("        private CodeActivity Search{0}Records;", SingularAlias);

            WriteLine("    }");

            WriteLine("}");
        }


        #endregion
    }
}
