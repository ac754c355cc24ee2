/*
 * Generates the designer half of a partial Windows Workflow Foundation class that creates one
 * record of a table. ProduceCode writes a workflow with a single ConditionalExecute activity. That
 * activity holds an insert code activity and then a child workflow that fetches the record by its
 * key, with the child's parameters bound to members of the outer workflow. The file name, the
 * folder and every name written into the code come from SingularAlias, BaseNamespace and
 * ServiceName. They must therefore agree with whatever supplies the other partial half and the Get
 * workflow.
 */
using System;
using SmartCode.Model;
using SmartCode;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    public class CreateEntityWorkflowDesigner : TableTemplateBase
    {
        #region Construct

        public CreateEntityWorkflowDesigner()
        {
            // Sets the inherited fields that mark this template as producing a file and give it
            // its display name and description.
            createFile = true;
            description = "Generates a C# class that represents the service implementation create request business workflow designer.";
            name = "Service Create Request Workflow Designer";
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            get
            {
                // For a SingularAlias of "Order" this gives "CreateOrderWorkflow.Designer.cs", the
                // designer companion of the class named by ClassName.
                return ClassName + ".Designer.cs";
            }
        }

        private string ClassName
        {
            get
            {
                // The same Create{0}Workflow pattern is repeated in the partial class name and the
                // activity bind names that ProduceCode writes, so all of them change together.
                return string.Format("Create{0}Workflow", SingularAlias);
            }
        }

        public override string OutputFolder
        {
            get
            {
                // When a Domain is set, the folder is computed and any value passed to the setter
                // is ignored; BaseNamespace "Shop" and ServiceName "Sales" give
                // "Shop.Sales.Service\BusinessWorkflows".
                if (Domain != null)
                {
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

        public override void ProduceCode()
        {
            // Composite keys and tables with no key are rejected before any line is written,
            // because the Get child workflow is bound to a single key parameter.
            if (Table.PrimaryKeyColumns().Count != 1)
            {
                throw new Exception("Template only supports one primary key per table");
            }

            // The alias of this key column becomes the name of the parameter that the Get child
            // workflow receives.
            Column primaryKey = Table.PrimaryKeyColumns()[0];

            this.WriteLine("using System.Workflow.Activities;");
            this.WriteLine("using Cylarel.Framework.Workflow.Activities;");
            this.WriteLine();

            this.WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
            this.WriteLine("{");
            this.WriteLine("    partial class Create{0}Workflow", SingularAlias);
            this.WriteLine("    {");
            this.WriteLine("        #region Designer generated code");
            this.WriteLine();
            this.WriteLine("        /// <summary> ");
            this.WriteLine("        /// Required method for Designer support - do not modify ");
            this.WriteLine("        /// the contents of this method with the code editor.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        [System.Diagnostics.DebuggerNonUserCode]");
            this.WriteLine("        private void InitializeComponent()");
            this.WriteLine("        {");
            // Activities can be added only while CanModifyActivities is true, so it is switched on
            // first and switched off again as the last step.
            this.WriteLine("            this.CanModifyActivities = true;");
            this.WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();");
            this.WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            this.WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();");
            this.WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            this.WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
            this.WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");

            this.WriteLine("            this.Get{0} = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();", SingularAlias);
            this.WriteLine("            this.Insert{0}Record = new System.Workflow.Activities.CodeActivity();", SingularAlias);
            this.WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");

            this.WriteLine("            // ");
            this.WriteLine("            // Get{0}", SingularAlias);
            this.WriteLine("            // ");
            this.WriteLine("            this.Get{0}.Name = \"Get{0}\";", SingularAlias);
            // The child's parameter, named after the key column, takes its value from the outer
            // workflow's DataAccessInsertResponse member.
            this.WriteLine("            activitybind1.Name = \"Create{0}Workflow\";", SingularAlias);
            this.WriteLine("            activitybind1.Path = \"DataAccessInsertResponse\";");
            this.WriteLine("            workflowparameterbinding1.ParameterName = \"{0}\";", GetColumnAlias(primaryKey));
            this.WriteLine("            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));");
            // The child's GetResponse parameter is bound to the outer CreateResponse member, so
            // both refer to the same value.
            this.WriteLine("            activitybind2.Name = \"Create{0}Workflow\";", SingularAlias);
            this.WriteLine("            activitybind2.Path = \"CreateResponse\";");
            this.WriteLine("            workflowparameterbinding2.ParameterName = \"GetResponse\";");
            this.WriteLine("            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));");
            this.WriteLine("            this.Get{0}.PropertyBindings.Add(workflowparameterbinding1);", SingularAlias);
            this.WriteLine("            this.Get{0}.PropertyBindings.Add(workflowparameterbinding2);", SingularAlias);
            // The generated code compiles only where a Get{alias}Workflow class exists in the same
            // BusinessWorkflows namespace.
            this.WriteLine("            this.Get{2}.TargetWorkflow = typeof({0}.{1}.Service.BusinessWorkflows.Get{2}Workflow);", BaseNamespace, ServiceName, SingularAlias);
            this.WriteLine("            // ");
            this.WriteLine("            // Insert{0}Record", SingularAlias);
            this.WriteLine("            // ");
            this.WriteLine("            this.Insert{0}Record.Name = \"Insert{0}Record\";", SingularAlias);
            // The handler Insert{alias}Record_ExecuteCode is not written here, so the other half
            // of the partial class has to define it.
            this.WriteLine("            this.Insert{0}Record.ExecuteCode += new System.EventHandler(this.Insert{0}Record_ExecuteCode);", SingularAlias);
            this.WriteLine("            // ");
            this.WriteLine("            // ConditionalExecute");
            this.WriteLine("            // ");
            // The insert activity is added before the Get activity, and the order of these Add
            // calls is the order of the children inside ConditionalExecute.
            this.WriteLine("            this.ConditionalExecute.Activities.Add(this.Insert{0}Record);", SingularAlias);
            this.WriteLine("            this.ConditionalExecute.Activities.Add(this.Get{0});", SingularAlias);
            this.WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
            // These rule set names are referenced by name only, so rule sets with exactly these
            // names have to exist for the workflow.
            this.WriteLine("            rulesetreference1.RuleSetName = \"PreConditionRuleSet\";");
            this.WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference1;");
            this.WriteLine("            rulesetreference2.RuleSetName = \"PreProcessRuleSet\";");
            this.WriteLine("            this.ConditionalExecute.PreProcessRules = rulesetreference2;");
            this.WriteLine("            // ");
            this.WriteLine("            // Create{0}Workflow", SingularAlias);
            this.WriteLine("            // ");
            this.WriteLine("            this.Activities.Add(this.ConditionalExecute);");
            this.WriteLine("            this.Name = \"Create{0}Workflow\";", SingularAlias);
            this.WriteLine("            this.CanModifyActivities = false;");

            this.WriteLine("        }");
            this.WriteLine();
            this.WriteLine("        #endregion");
            this.WriteLine();
            // These field names and types must match the assignments made in InitializeComponent
            // above, since both are built from the same SingularAlias.
            this.WriteLine("        private SynchronousWorkflowActivity Get{0};", SingularAlias);
            this.WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
            this.WriteLine("        private CodeActivity Insert{0}Record;", SingularAlias);
            this.WriteLine("    }");
            this.WriteLine("}");
        }

        #endregion
    }
}
