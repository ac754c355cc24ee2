/*
 * Generates, for one table, the designer half of a partial workflow class named
 * Update<SingularAlias>Workflow. ProduceCode first requires exactly one primary key column. It
 * then writes an InitializeComponent method that builds the activity tree: a ConditionalExecute
 * root holding GetCurrent<Alias> followed by ValidateAuthorization, which itself holds
 * Update<Alias>Record and then GetUpdated<Alias>. Every binding names a workflow member only by
 * string: UpdateRequest, UpdateResponse, Current<Alias>Entity and Update<Alias>Record_ExecuteCode.
 * The other half of the partial class must declare those members with the same class name and
 * namespace. OutputFileName and OutputFolder place the file so that its class name and namespace
 * match that other half.
 */
namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    using System;
    using Cylarel.SmartCode.Templates.Utils;
    using global::SmartCode.Model;
    using global::SmartCode.Template;

    /// <summary>
    /// Smart Code Template to generate a designer for a service update request workflow.
    /// </summary>
    public class UpdateEntityWorkflowDesigner : TableTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the UpdateEntityWorkflowDesigner class.
        /// </summary>
        public UpdateEntityWorkflowDesigner()
        {
            this.createFile = true;

            // The description and the name are the values this template keeps in the base class
            // fields it sets; they do not affect the generated text.
            this.description = "Generates a C# class that represents the service implementation update request " +
                               "business workflow designer.";
            this.name = "Service Update Request Workflow Designer";
        }

        /// <summary>
        /// Gets the name of the file to generate.
        /// </summary>
        /// <value>The name of the file to generate.</value>
        public override string OutputFileName
        {
            // The file takes the name of the generated class. For example, with SingularAlias
            // "Customer" it is "UpdateCustomerWorkflow.Designer.cs".
            get { return this.ClassName + ".Designer.cs"; }
        }

        /// <summary>
        /// Gets the name of the class to generate.
        /// </summary>
        /// <value>The name of the class to generate.</value>
        private string ClassName
        {
            // ProduceCode does not use this property; it repeats "Update{0}Workflow" inline for
            // the class name, the bind names and the Name property. Any change to the naming here
            // must be repeated in each of those places.
            get { return string.Format("Update{0}Workflow", this.SingularAlias); }
        }

        /// <summary>
        /// Gets or sets the folder where the file should be generated.
        /// </summary>
        /// <value>The folder where the file should be output.</value>
        public override string OutputFolder
        {
            get
            {
                // With a Domain the folder follows the generated namespace. For example,
                // BaseNamespace "Shop" and ServiceName "Sales" give
                // "Shop.Sales.Service\BusinessWorkflows".
                if (this.Domain != null)
                {
                    return string.Format(@"{0}.{1}.Service\BusinessWorkflows", this.BaseNamespace, this.ServiceName);
                }

                // With no Domain, the folder is whatever the base class holds, including a value
                // assigned through the setter below.
                return base.OutputFolder;
            }

            // The stored value is ignored by the getter while Domain is non-null.
            set { base.OutputFolder = value; }
        }

        /// <summary>
        /// Execute this instance.
        /// </summary>
        public override void ProduceCode()
        {
            // Validate the argument count
            if (this.Table.PrimaryKeyColumns().Count != 1)
            {
                // A table with no key and a table with a composite key both stop here. Every
                // binding below passes exactly one key value, taken from element zero of the key
                // list.
                throw new Exception("Template only supports one primary key per table");
            }

            // Grab the primary key column
            var primaryKey = this.Table.PrimaryKeyColumns()[0];

            // The field declarations at the end of the class use short type names that resolve
            // through these usings. InitializeComponent writes fully qualified names instead.
            this.WriteLine("using System.Workflow.Activities;");
            this.WriteLine("using Cylarel.Framework.Workflow.Activities;");
            this.WriteLine();
            this.WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", this.BaseNamespace, this.ServiceName);
            this.WriteLine("{");

            // No access modifier or base type is written here; C# takes them from the other
            // declaration of the partial class.
            this.WriteLine("    partial class Update{0}Workflow", this.SingularAlias);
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
            // CanModifyActivities stays true while the tree is built and is set back to false at
            // the end. Activities are added to composites in between.
            this.WriteLine("            this.CanModifyActivities = true;");
            // Eleven locals are declared before any of them is configured: four ActivityBind
            // objects, each paired with a WorkflowParameterBinding, and three RuleSetReference
            // objects.
            this.WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();");
            this.WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            this.WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();");
            this.WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            this.WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
            this.WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();");
            this.WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding3 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            this.WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();");
            this.WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding4 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
            this.WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
            this.WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference3 = new System.Workflow.Activities.Rules.RuleSetReference();");
            // All five activity fields are created before any of them is configured or nested. The
            // type written on each of these lines must match the type of its field declared below.
            this.WriteLine("            this.GetUpdated{0} = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();", this.SingularAlias);
            this.WriteLine("            this.Update{0}Record = new System.Workflow.Activities.CodeActivity();", this.SingularAlias);
            this.WriteLine("            this.ValidateAuthorization = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            this.WriteLine("            this.GetCurrent{0} = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();", this.SingularAlias);
            this.WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
            this.WriteLine("            // ");

            // GetUpdated activity
            this.WriteLine("            // GetUpdated{0}", this.SingularAlias);
            this.WriteLine("            // ");
            // GetUpdated<Alias> has two bindings: one passes the key from the request in, the
            // other takes its result back into UpdateResponse.
            this.WriteLine("            this.GetUpdated{0}.Name = \"GetUpdated{0}\";", this.SingularAlias);
            this.WriteLine("            activitybind1.Name = \"Update{0}Workflow\";", this.SingularAlias);
            // The key column alias serves both as the path within UpdateRequest and as the
            // parameter name. With alias "CustomerId" this gives Path "UpdateRequest.CustomerId"
            // and ParameterName "CustomerId", so the request type and the Get workflow must use
            // the same property name.
            this.WriteLine("            activitybind1.Path = \"UpdateRequest.{0}\";", GetColumnAlias(primaryKey));
            this.WriteLine("            workflowparameterbinding1.ParameterName = \"{0}\";", GetColumnAlias(primaryKey));
            this.WriteLine("            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));");
            this.WriteLine("            activitybind2.Name = \"Update{0}Workflow\";", this.SingularAlias);
            this.WriteLine("            activitybind2.Path = \"UpdateResponse\";");
            // GetUpdated<Alias> returns its result through a parameter named "GetResponse", and
            // that value is bound into UpdateResponse.
            this.WriteLine("            workflowparameterbinding2.ParameterName = \"GetResponse\";");
            this.WriteLine("            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));");
            this.WriteLine("            this.GetUpdated{0}.PropertyBindings.Add(workflowparameterbinding1);", this.SingularAlias);
            this.WriteLine("            this.GetUpdated{0}.PropertyBindings.Add(workflowparameterbinding2);", this.SingularAlias);
            // Both calls target Get<Alias>Workflow in the same BusinessWorkflows namespace, so the
            // generated project compiles only if that class exists there.
            this.WriteLine("            this.GetUpdated{0}.TargetWorkflow = typeof({1}.{2}.Service.BusinessWorkflows.Get{0}Workflow);", this.SingularAlias, BaseNamespace, ServiceName);
            this.WriteLine("            // ");

            // Update record
            this.WriteLine("            // Update{0}Record", this.SingularAlias);
            this.WriteLine("            // ");
            this.WriteLine("            this.Update{0}Record.Name = \"Update{0}Record\";", this.SingularAlias);
            // This only wires the handler by name; the method Update<Alias>Record_ExecuteCode has
            // to be declared in the code half of the class.
            this.WriteLine("            this.Update{0}Record.ExecuteCode += new System.EventHandler(this.Update{0}Record_ExecuteCode);", this.SingularAlias);
            this.WriteLine("            // ");
            this.WriteLine("            // ValidateAuthorization");
            this.WriteLine("            // ");
            // The record update is added before GetUpdated<Alias>, so in the tree the re-read of
            // the entity follows the update.
            this.WriteLine("            this.ValidateAuthorization.Activities.Add(this.Update{0}Record);", this.SingularAlias);
            this.WriteLine("            this.ValidateAuthorization.Activities.Add(this.GetUpdated{0});", this.SingularAlias);
            this.WriteLine("            this.ValidateAuthorization.Name = \"ValidateAuthorization\";");
            // The rule set is referenced only by this name string, which must match a rule set
            // defined for the workflow.
            this.WriteLine("            rulesetreference1.RuleSetName = \"ValidateAuthorizationPreConditionRuleSet\";");
            this.WriteLine("            this.ValidateAuthorization.PreConditionRules = rulesetreference1;");
            this.WriteLine("            // ");
            this.WriteLine("            // GetCurrent{0}", this.SingularAlias);
            this.WriteLine("            // ");
            // GetCurrent<Alias> calls the same Get workflow with the same key. It uses the
            // parameter "DataAccessSelectResponse" rather than "GetResponse" and sends the result
            // into Current<Alias>Entity.
            this.WriteLine("            this.GetCurrent{0}.Name = \"GetCurrent{0}\";", this.SingularAlias);
            this.WriteLine("            activitybind3.Name = \"Update{0}Workflow\";", this.SingularAlias);
            this.WriteLine("            activitybind3.Path = \"Current{0}Entity\";", this.SingularAlias);
            this.WriteLine("            workflowparameterbinding3.ParameterName = \"DataAccessSelectResponse\";");
            this.WriteLine("            workflowparameterbinding3.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));");
            this.WriteLine("            activitybind4.Name = \"Update{0}Workflow\";", this.SingularAlias);
            // This repeats the path of activitybind1; each parameter binding is given its own
            // ActivityBind object.
            this.WriteLine("            activitybind4.Path = \"UpdateRequest.{0}\";", GetColumnAlias(primaryKey));
            this.WriteLine("            workflowparameterbinding4.ParameterName = \"{0}\";", GetColumnAlias(primaryKey));
            this.WriteLine("            workflowparameterbinding4.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));");
            this.WriteLine("            this.GetCurrent{0}.PropertyBindings.Add(workflowparameterbinding3);", this.SingularAlias);
            this.WriteLine("            this.GetCurrent{0}.PropertyBindings.Add(workflowparameterbinding4);", this.SingularAlias);
            this.WriteLine("            this.GetCurrent{0}.TargetWorkflow = typeof({1}.{2}.Service.BusinessWorkflows.Get{0}Workflow);", this.SingularAlias, BaseNamespace, ServiceName);
            this.WriteLine("            // ");
            this.WriteLine("            // ConditionalExecute");
            this.WriteLine("            // ");
            // GetCurrent<Alias> is added ahead of ValidateAuthorization. The resulting tree is
            // ConditionalExecute → [GetCurrent<Alias>, ValidateAuthorization →
            // [Update<Alias>Record, GetUpdated<Alias>]].
            this.WriteLine("            this.ConditionalExecute.Activities.Add(this.GetCurrent{0});", this.SingularAlias);
            this.WriteLine("            this.ConditionalExecute.Activities.Add(this.ValidateAuthorization);");
            this.WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
            // The outer node carries two rule sets, named "PreConditionRuleSet" and
            // "PreProcessRuleSet". The create designer uses the same two names.
            this.WriteLine("            rulesetreference2.RuleSetName = \"PreConditionRuleSet\";");
            this.WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference2;");
            this.WriteLine("            rulesetreference3.RuleSetName = \"PreProcessRuleSet\";");
            this.WriteLine("            this.ConditionalExecute.PreProcessRules = rulesetreference3;");
            this.WriteLine("            // ");
            this.WriteLine("            // Update{0}Workflow", this.SingularAlias);
            this.WriteLine("            // ");
            // ConditionalExecute is the only activity added directly to the workflow.
            this.WriteLine("            this.Activities.Add(this.ConditionalExecute);");
            this.WriteLine("            this.Name = \"Update{0}Workflow\";", this.SingularAlias);
            this.WriteLine("            this.CanModifyActivities = false;");

            this.WriteLine();
            this.WriteLine("        }");
            this.WriteLine();
            this.WriteLine("        #endregion");
            this.WriteLine();

            // These field names and types must match the assignments in InitializeComponent above.
            this.WriteLine("        private SynchronousWorkflowActivity GetUpdated{0};", this.SingularAlias);
            this.WriteLine("        private SynchronousWorkflowActivity GetCurrent{0};", this.SingularAlias);
            this.WriteLine("        private ConditionalExecuteActivity ValidateAuthorization;");
            this.WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
            this.WriteLine("        private CodeActivity Update{0}Record;", this.SingularAlias);

            this.WriteLine("    }");

            // End of the namespace
            this.WriteLine("}");
        }
    }
}
