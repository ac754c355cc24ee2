/*
 * Generates the designer half of a partial Windows Workflow Foundation class that removes one
 * record of a table, writing the C# through WriteLine. ProduceCode rejects any table without
 * exactly one key column. It then writes an InitializeComponent that builds an outer
 * ConditionalExecute activity holding a GetCurrent{alias} child workflow followed by
 * ValidateAuthorization, which in turn holds the Delete{alias}Record code activity. The child
 * workflow's parameters are bound to members of the outer class. The handler
 * Delete{alias}Record_ExecuteCode, those bound members and the named rule sets are only referenced
 * here, so the other partial half and the workflow's rules must supply them.
 */
using System;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    /// <summary>
    /// <see cref="RemoveEntityWorkflowDesigner"/>
    /// class is a code generation template used to create a business 
    /// workflow code file.
    /// </summary>
    public class RemoveEntityWorkflowDesigner : TableTemplateBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveEntityWorkflowDesigner"/> class.
        /// </summary>
        public RemoveEntityWorkflowDesigner()
        {
            // Marks the template as producing a file and sets the description and display name it
            // is listed under.
            createFile = true;
            description = "Generates a C# class that represents the service implementation remove request business workflow designer.";
            name = "Service Remove Request Workflow Designer";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the output file name.
        /// </summary>
        /// <value>The output file name.</value>
        public override string OutputFileName
        {
            get { return ClassName + ".Designer.cs"; }
        }

        private string ClassName
        {
            // For a SingularAlias of "Order" this gives "RemoveOrderWorkflow", used for the
            // partial class name, the activity bind names and the workflow's Name. The file
            // therefore becomes RemoveOrderWorkflow.Designer.cs.
            get { return string.Format("Remove{0}Workflow", SingularAlias); }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                // With a Domain set, the folder is computed and the setter's value is ignored.
                // BaseNamespace "Shop" and ServiceName "Sales" give
                // "Shop.Sales.Service\BusinessWorkflows", with the verbatim string keeping the
                // backslash literal.
                if(Domain != null)
                {
                    return string.Format(@"{0}.{1}.Service\BusinessWorkflows", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }

            set { base.OutputFolder = value; }
        }

        #endregion

        /// <summary>
        /// Produce the template specific code.
        /// </summary>
        public override void ProduceCode()
        {
            // Zero or several key columns throw before any line is written, because the key
            // column's alias names a single bound member and parameter below.
            if(Table.PrimaryKeyColumns().Count != 1)
            {
                throw new Exception("Template only supports one primary key per table");
            }

            Column primaryKey = Table.PrimaryKeyColumns()[0];

            WriteLine("using System.Workflow.Activities;");
            WriteLine("using Cylarel.Framework.Workflow.Activities;");
            WriteLine();
            WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    partial class {0}", ClassName);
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
            // The generated method turns CanModifyActivities on before any activity is added and
            // turns it off again as its last statement, since children can be added only while it
            // is true.
            WriteLine("            this.CanModifyActivities = true;");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
            WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();");
            WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();");
            WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
            // All four activities are created before any is configured, so the later Add calls can
            // nest them in the order they need.
            WriteLine("            this.Delete{0}Record = new System.Workflow.Activities.CodeActivity();", SingularAlias);
            WriteLine("            this.ValidateAuthorization = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            WriteLine("            this.GetCurrent{0} = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();", SingularAlias);
            WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            WriteLine("            // ");
            WriteLine("            // Delete{0}Record", SingularAlias);
            WriteLine("            // ");
            WriteLine("            this.Delete{0}Record.Name = \"Delete{0}Record\";", SingularAlias);
            // Delete{alias}Record_ExecuteCode is not written by this template, so the code half of
            // the partial class must define it with an EventHandler-compatible signature.
            WriteLine("            this.Delete{0}Record.ExecuteCode += new System.EventHandler(this.Delete{0}Record_ExecuteCode);", SingularAlias);
            WriteLine("            // ");
            WriteLine("            // ValidateAuthorization");
            WriteLine("            // ");
            // The delete activity is nested inside ValidateAuthorization rather than added to
            // ConditionalExecute directly. ValidateAuthorization gets a precondition rule set but
            // no pre-process rule set.
            WriteLine("            this.ValidateAuthorization.Activities.Add(this.Delete{0}Record);", SingularAlias);
            WriteLine("            this.ValidateAuthorization.Name = \"ValidateAuthorization\";");
            WriteLine("            rulesetreference1.RuleSetName = \"ValidateAuthorizationPreConditionRuleSet\";");
            WriteLine("            this.ValidateAuthorization.PreConditionRules = rulesetreference1;");
            WriteLine("            // ");
            WriteLine("            // GetCurrent{0}", SingularAlias);
            WriteLine("            // ");
            WriteLine("            this.GetCurrent{0}.Name = \"GetCurrent{0}\";", SingularAlias);
            // The child's DataAccessSelectResponse parameter is bound to the outer
            // Current{alias}Entity member, so for "Order" it binds to
            // RemoveOrderWorkflow.CurrentOrderEntity.
            WriteLine("            activitybind1.Name = \"Remove{0}Workflow\";", SingularAlias);
            WriteLine("            activitybind1.Path = \"Current{0}Entity\";", SingularAlias);
            WriteLine("            workflowparameterbinding1.ParameterName = \"DataAccessSelectResponse\";");
            WriteLine("            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));");
            WriteLine("            activitybind2.Name = \"Remove{0}Workflow\";", SingularAlias);
            // The key column's alias serves both as the outer member path and as the child
            // parameter name. For a key alias of "OrderId", the outer OrderId member feeds the Get
            // workflow's OrderId parameter.
            WriteLine("            activitybind2.Path = \"{0}\";", GetColumnAlias(primaryKey));
            WriteLine("            workflowparameterbinding2.ParameterName = \"{0}\";", GetColumnAlias(primaryKey));
            WriteLine("            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));");
            WriteLine("            this.GetCurrent{0}.PropertyBindings.Add(workflowparameterbinding1);", SingularAlias);
            WriteLine("            this.GetCurrent{0}.PropertyBindings.Add(workflowparameterbinding2);", SingularAlias);
            // This compiles only where a Get{alias}Workflow class exists in the same
            // BusinessWorkflows namespace. The format arguments put SingularAlias first, which is
            // why {0} appears at the end of the type name.
            WriteLine("            this.GetCurrent{0}.TargetWorkflow = typeof({1}.{2}.Service.BusinessWorkflows.Get{0}Workflow);", SingularAlias, BaseNamespace, ServiceName);
            WriteLine("            // ");
            WriteLine("            // ConditionalExecute");
            WriteLine("            // ");
            // The order of these Add calls sets the child order, so the current record is fetched
            // before ValidateAuthorization and its nested delete.
            WriteLine("            this.ConditionalExecute.Activities.Add(this.GetCurrent{0});", SingularAlias);
            WriteLine("            this.ConditionalExecute.Activities.Add(this.ValidateAuthorization);");
            WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
            // Rule sets are referenced by name only, so ones named PreConditionRuleSet and
            // ValidateAuthorizationPreConditionRuleSet have to exist for this workflow.
            WriteLine("            rulesetreference2.RuleSetName = \"PreConditionRuleSet\";");
            WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference2;");
            WriteLine("            // ");
            WriteLine("            // {0}", ClassName);
            WriteLine("            // ");
            WriteLine("            this.Activities.Add(this.ConditionalExecute);");
            WriteLine("            this.Name = \"{0}\";", ClassName);
            WriteLine("            this.CanModifyActivities = false;");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            // These field names and types must match the assignments in InitializeComponent, since
            // both are built from the same SingularAlias.
            WriteLine("        private SynchronousWorkflowActivity GetCurrent{0};", SingularAlias);
            WriteLine("        private ConditionalExecuteActivity ValidateAuthorization;");
            WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
            WriteLine("        private CodeActivity Delete{0}Record;", SingularAlias);
            WriteLine("    }");
            WriteLine("}");
        }
    }
}
