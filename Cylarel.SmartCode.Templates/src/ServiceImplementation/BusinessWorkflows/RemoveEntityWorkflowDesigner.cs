/*
 * Generates the Designer.cs half of the Remove<Alias>Workflow partial class, which builds the
 * workflow's activity tree in InitializeComponent. The root holds one ConditionalExecute, gated by
 * PreConditionRuleSet. It first runs GetCurrent<Alias>, a call into Get<Alias>Workflow that binds
 * the key and Current<Alias>Entity. It then runs ValidateAuthorization, gated by
 * ValidateAuthorizationPreConditionRuleSet, which wraps the Delete<Alias>Record code activity. The
 * rule set names and property names written here must match the .rules file from
 * RemoveEntityWorkflowRules and the other half of the partial class.
 */
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
    /// <summary>
    /// Produces the partial class for the business implementation remove workflow designer
    /// </summary>
    public class RemoveEntityWorkflowDesigner : TableTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the RemoveEntityWorkflowDesigner class.
        /// </summary>
        public RemoveEntityWorkflowDesigner()
        {
            createFile = true;
            description = "Generates a C# class that represents the service implementation remove request business workflow designer.";
            name = "Service Remove Request Workflow Designer";
        }

        /// <summary>
        /// Gets the output file name.
        /// </summary>
        /// <value>The output file name.</value>
        public override string OutputFileName
        {
            // For SingularAlias Customer this gives RemoveCustomerWorkflow.Designer.cs.
            get { return ClassName + ".Designer.cs"; }
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <value>The name of the class.</value>
        private string ClassName
        {
            get { return "Remove" + SingularAlias + "Workflow"; }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                if (Domain != null)
                {
                    // This is the same folder RulesTemplateBase uses, so the designer file lands
                    // beside its .rules file.
                    return BaseNamespace + "." + ServiceName + ".Service\\BusinessWorkflows";
                }

                return base.OutputFolder;
            }

            set
            {
                // The stored value only shows while Domain is null; otherwise the getter ignores
                // it.
                base.OutputFolder = value;
            }
        }

        /// <summary>
        /// Produces the code.
        /// </summary>
        public override void ProduceCode()
        {
            // Zero or several key columns throw before anything is written, because the activity
            // binds exactly one key parameter to the called workflow.
            if (Table.PrimaryKeyColumns().Count != 1)
            {
                throw new System.Exception("Template only supports one primary key per table");
            }

            // Load the primary key information
            Column items = Table.PrimaryKeyColumns()[0];

            // Output the using's
            WriteLine("using System.Workflow.Activities;");
            WriteLine("using Cylarel.Framework.Workflow.Activities;");
            WriteLine();
            WriteLine("namespace " + BaseNamespace + "." + ServiceName + ".Service.BusinessWorkflows");
            WriteLine("{");
            WriteLine("    partial class " + ClassName);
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
            WriteLine("            this.CanModifyActivities = true;");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
            WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();");
            WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();");
            WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
            // Every activity is created before any is configured, so the later Activities.Add
            // calls can refer to all of them.
            WriteLine("            this.Delete" + SingularAlias + "Record = new System.Workflow.Activities.CodeActivity();");
            WriteLine("            this.ValidateAuthorization = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            WriteLine("            this.GetCurrent" + SingularAlias + " = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();");
            WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            WriteLine("            // ");
            WriteLine("            // Delete" + SingularAlias + "Record");
            WriteLine("            // ");
            WriteLine("            this.Delete" + SingularAlias + "Record.Name = \"Delete" + SingularAlias + "Record\";");
            // The handler Delete<Alias>Record_ExecuteCode is not generated here. The other half of
            // the partial class must define it, or the output does not compile.
            WriteLine("            this.Delete" + SingularAlias + "Record.ExecuteCode += new System.EventHandler(this.Delete" + SingularAlias + "Record_ExecuteCode);");
            WriteLine("            // ");
            WriteLine("            // ValidateAuthorization");
            WriteLine("            // ");
            // The delete is the only child of ValidateAuthorization, so it sits behind that
            // activity's precondition rules.
            WriteLine("            this.ValidateAuthorization.Activities.Add(this.Delete" + SingularAlias + "Record);");
            WriteLine("            this.ValidateAuthorization.Name = \"ValidateAuthorization\";");
            // This must equal the rule set name written by RemoveEntityWorkflowRules. That set
            // holds the CheckCanRemove rule, which reads Current<Alias>Entity.CanWrite.
            WriteLine("            rulesetreference1.RuleSetName = \"ValidateAuthorizationPreConditionRuleSet\";");
            WriteLine("            this.ValidateAuthorization.PreConditionRules = rulesetreference1;");
            WriteLine("            // ");
            WriteLine("            // GetCurrent" + SingularAlias);
            WriteLine("            // ");
            WriteLine("            this.GetCurrent" + SingularAlias + ".Name = \"GetCurrent" + SingularAlias + "\";");
            // This binds Get<Alias>Workflow's DataAccessSelectResponse parameter to this
            // workflow's Current<Alias>Entity property.
            WriteLine("            activitybind1.Name = \"Remove" + SingularAlias + "Workflow\";");
            WriteLine("            activitybind1.Path = \"Current" + SingularAlias + "Entity\";");
            WriteLine("            workflowparameterbinding1.ParameterName = \"DataAccessSelectResponse\";");
            WriteLine("            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));");
            WriteLine("            activitybind2.Name = \"Remove" + SingularAlias + "Workflow\";");
            // The key column alias serves both as this workflow's property path and as the called
            // workflow's parameter name. For an alias CustomerId, both workflows need a CustomerId
            // member.
            WriteLine("            activitybind2.Path = \"" + GetColumnAlias(items) + "\";");
            WriteLine("            workflowparameterbinding2.ParameterName = \"" + GetColumnAlias(items) + "\";");
            WriteLine("            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));");
            WriteLine("            this.GetCurrent" + SingularAlias + ".PropertyBindings.Add(workflowparameterbinding1);");
            WriteLine("            this.GetCurrent" + SingularAlias + ".PropertyBindings.Add(workflowparameterbinding2);");
            // This is the workflow whose rules GetEntityWorkflowRules writes, including its own
            // required-key check on the same alias.
            WriteLine("            this.GetCurrent" + SingularAlias + ".TargetWorkflow = typeof(" + BaseNamespace + "." + ServiceName + ".Service.BusinessWorkflows.Get" + SingularAlias + "Workflow);");
            WriteLine("            // ");
            WriteLine("            // ConditionalExecute");
            WriteLine("            // ");
            // GetCurrent is added before ValidateAuthorization. This loads Current<Alias>Entity
            // before the CheckCanRemove rule reads its CanWrite.
            WriteLine("            this.ConditionalExecute.Activities.Add(this.GetCurrent" + SingularAlias + ");");
            WriteLine("            this.ConditionalExecute.Activities.Add(this.ValidateAuthorization);");
            WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
            // This set holds the required-key rules, so a missing key stops processing before the
            // lookup and the delete.
            WriteLine("            rulesetreference2.RuleSetName = \"PreConditionRuleSet\";");
            WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference2;");
            WriteLine("            // ");
            WriteLine("            // " + ClassName);
            WriteLine("            // ");
            // ConditionalExecute is the root's only child, so every step above runs inside it.
            WriteLine("            this.Activities.Add(this.ConditionalExecute);");
            WriteLine("            this.Name = \"" + ClassName + "\";");
            WriteLine("            this.CanModifyActivities = false;");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            // These field names must match the names assigned in InitializeComponent above, since
            // the generated code refers to them by name.
            WriteLine("        private SynchronousWorkflowActivity GetCurrent" + SingularAlias + ";");
            WriteLine("        private ConditionalExecuteActivity ValidateAuthorization;");
            WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
            WriteLine("        private CodeActivity Delete" + SingularAlias + "Record;");
            WriteLine("    }");
            WriteLine("}");
        }
    }
}
