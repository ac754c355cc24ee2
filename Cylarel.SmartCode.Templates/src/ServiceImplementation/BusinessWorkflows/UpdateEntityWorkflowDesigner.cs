/*
 * Emits the designer half of the partial Update{alias}Workflow class: an InitializeComponent
 * method that builds the workflow's activity tree and parameter bindings, plus fields holding
 * those activities. ProduceCode first requires exactly one primary key, because that column's
 * alias becomes both the parameter name and the binding path passed to the child
 * Get{alias}Workflow. The emitted tree nests GetCurrent{alias} and ValidateAuthorization inside
 * ConditionalExecute, and Update{alias}Record and GetUpdated{alias} inside ValidateAuthorization.
 * Its bindings and handler subscription refer by name to members emitted by
 * UpdateEntityWorkflowCode, so the two templates must change together.
 */
using System;
using SmartCode.Model;
using Cylarel.SmartCode.Templates;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// Produces the .Designer.cs partner of UpdateEntityWorkflowCode's output. Both compute the
	/// same class name and output folder, so the two halves land side by side and compile as one
	/// class.
	/// </summary>
	public class UpdateEntityWorkflowDesigner : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateEntityWorkflowDesigner"/> class.
		/// </summary>
		public UpdateEntityWorkflowDesigner()
		{
			createFile = true;
			description = "Generates a C# class that represents the service implementation update request business workflow designer.";
			name = "Service Update Request Workflow Designer";
		}

		/// <summary>
		/// Gets the name of the output file.
		/// </summary>
		/// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			// For a SingularAlias of Customer this gives UpdateCustomerWorkflow.Designer.cs.
			get
			{
				// Calculate the output file name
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
				return "Update" + SingularAlias + "Workflow";
			}
		}

		/// <summary>
		/// Gets or sets the output folder.
		/// </summary>
		/// <value>The output folder.</value>
		public override string OutputFolder
		{
			// Same rule as the code template: with a Domain set, the folder is
			// {BaseNamespace}.{ServiceName}.Service\BusinessWorkflows; otherwise the stored value
			// is returned.
			get
			{
				// Check to see if the domain has been specified
				if (Domain != null)
				{
					// Return the calculated output folder
					return BaseNamespace + "." + ServiceName + ".Service" + "\\BusinessWorkflows";
				}

				// Return the stored value
				return base.OutputFolder;
			}
			set
			{
				// Store the value
				base.OutputFolder = value;
			}
		}

	    /// <summary>
	    /// Produces the code.
	    /// </summary>
		public override void ProduceCode()
		{
			// Check to see if the table has other than one primary key column
			if (Table.PrimaryKeyColumns().Count != 1)
			{
				// Throw an exception
				throw new Exception("Template only supports one primary key per table");
			}

			// Find the primary key column
			Column primaryKeyColumn = Table.PrimaryKeyColumns()[0];

			// The primary key check above runs before any line is written, so a table with no key
			// or a two-column key throws with nothing emitted.
			WriteLine("using System.Workflow.Activities;");
			// This using lets the emitted field declarations name SynchronousWorkflowActivity and
			// ConditionalExecuteActivity without qualification.
			WriteLine("using Cylarel.Framework.Workflow.Activities;");
			WriteLine();
			WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    partial class Update{0}Workflow", SingularAlias);
			WriteLine("    {");
			WriteLine("        #region Designer generated code");
			WriteLine();
			WriteLine("        /// <summary> ");
			WriteLine("        /// Required method for Designer support - do not modify ");
			WriteLine("        /// the contents of this method with the code editor.");
			WriteLine("        /// </summary>");
			// The attribute is emitted so debuggers treat the generated InitializeComponent as
			// non-user code.
			WriteLine("        [System.Diagnostics.DebuggerNonUserCode]");
			WriteLine("        private void InitializeComponent()");
			WriteLine("        {");
			// The emitted method sets CanModifyActivities to true here and back to false at the
			// end. The activity tree can only be built while it is true.
			WriteLine("            this.CanModifyActivities = true;");
			// Four ActivityBind and WorkflowParameterBinding pairs and three RuleSetReference
			// objects are declared up front. Each pair is later used for exactly one child
			// parameter.
			WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();");
			WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
			WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();");
			WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
			WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind3 = new System.Workflow.ComponentModel.ActivityBind();");
			WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding3 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
			WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind4 = new System.Workflow.ComponentModel.ActivityBind();");
			WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding4 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference3 = new System.Workflow.Activities.Rules.RuleSetReference();");
			// GetUpdated and GetCurrent both target Get{alias}Workflow. Update{alias}Record is a
			// CodeActivity whose work is the handler emitted in the other partial half.
			WriteLine("            this.GetUpdated{0} = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();", SingularAlias);
			WriteLine("            this.Update{0}Record = new System.Workflow.Activities.CodeActivity();", SingularAlias);
			WriteLine("            this.ValidateAuthorization = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
			WriteLine("            this.GetCurrent{0} = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();", SingularAlias);
			WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
			WriteLine("            // ");
			WriteLine("            // GetUpdated{0}", SingularAlias);
			WriteLine("            // ");
			WriteLine("            this.GetUpdated{0}.Name = \"GetUpdated{0}\";", SingularAlias);
			// ActivityBind.Name must equal the workflow Name set at the end of the method, so
			// paths resolve against this class's properties. With a primary key alias of
			// CustomerId, the path is UpdateRequest.CustomerId and the child parameter is
			// CustomerId.
			WriteLine("            activitybind1.Name = \"Update{0}Workflow\";", SingularAlias);
			WriteLine("            activitybind1.Path = \"UpdateRequest.{0}\";", GetColumnAlias(primaryKeyColumn));
			WriteLine("            workflowparameterbinding1.ParameterName = \"{0}\";", GetColumnAlias(primaryKeyColumn));
			WriteLine("            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));");
			WriteLine("            activitybind2.Name = \"Update{0}Workflow\";", SingularAlias);
			// The child's GetResponse output is bound into UpdateResponse, so the record read
			// after the update becomes the workflow's response.
			WriteLine("            activitybind2.Path = \"UpdateResponse\";");
			WriteLine("            workflowparameterbinding2.ParameterName = \"GetResponse\";");
			WriteLine("            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));");
			WriteLine("            this.GetUpdated{0}.PropertyBindings.Add(workflowparameterbinding1);", SingularAlias);
			WriteLine("            this.GetUpdated{0}.PropertyBindings.Add(workflowparameterbinding2);", SingularAlias);
			WriteLine("            this.GetUpdated{0}.TargetWorkflow = typeof({1}.{2}.Service.BusinessWorkflows.Get{0}Workflow);", SingularAlias, BaseNamespace, ServiceName);
			WriteLine("            // ");
			WriteLine("            // Update{0}Record", SingularAlias);
			WriteLine("            // ");
			WriteLine("            this.Update{0}Record.Name = \"Update{0}Record\";", SingularAlias);
			// The handler name must match the private method emitted by UpdateEntityWorkflowCode,
			// or the generated pair will not compile.
			WriteLine("            this.Update{0}Record.ExecuteCode += new System.EventHandler(this.Update{0}Record_ExecuteCode);", SingularAlias);
			WriteLine("            // ");
			WriteLine("            // ValidateAuthorization");
			WriteLine("            // ");
			// Update{alias}Record is added before GetUpdated{alias}, so it comes first in
			// ValidateAuthorization's Activities collection.
			WriteLine("            this.ValidateAuthorization.Activities.Add(this.Update{0}Record);", SingularAlias);
			WriteLine("            this.ValidateAuthorization.Activities.Add(this.GetUpdated{0});", SingularAlias);
			WriteLine("            this.ValidateAuthorization.Name = \"ValidateAuthorization\";");
			// Rule sets are referenced only by name. This template writes no rule definitions, so
			// these names must exist wherever the workflow's rules are defined.
			WriteLine("            rulesetreference1.RuleSetName = \"ValidateAuthorizationPreConditionRuleSet\";");
			WriteLine("            this.ValidateAuthorization.PreConditionRules = rulesetreference1;");
			WriteLine("            // ");
			WriteLine("            // GetCurrent{0}", SingularAlias);
			WriteLine("            // ");
			WriteLine("            this.GetCurrent{0}.Name = \"GetCurrent{0}\";", SingularAlias);
			WriteLine("            activitybind3.Name = \"Update{0}Workflow\";", SingularAlias);
			// GetCurrent binds the child's DataAccessSelectResponse into Current{alias}Entity.
			// Through activitybind4 it uses the same primary-key path as GetUpdated, so both
			// lookups take the key from UpdateRequest.
			WriteLine("            activitybind3.Path = \"Current{0}Entity\";", SingularAlias);
			WriteLine("            workflowparameterbinding3.ParameterName = \"DataAccessSelectResponse\";");
			WriteLine("            workflowparameterbinding3.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind3)));");
			WriteLine("            activitybind4.Name = \"Update{0}Workflow\";", SingularAlias);
			WriteLine("            activitybind4.Path = \"UpdateRequest.{0}\";", GetColumnAlias(primaryKeyColumn));
			WriteLine("            workflowparameterbinding4.ParameterName = \"{0}\";", GetColumnAlias(primaryKeyColumn));
			WriteLine("            workflowparameterbinding4.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind4)));");
			WriteLine("            this.GetCurrent{0}.PropertyBindings.Add(workflowparameterbinding3);", SingularAlias);
			WriteLine("            this.GetCurrent{0}.PropertyBindings.Add(workflowparameterbinding4);", SingularAlias);
			WriteLine("            this.GetCurrent{0}.TargetWorkflow = typeof({1}.{2}.Service.BusinessWorkflows.Get{0}Workflow);", SingularAlias, BaseNamespace, ServiceName);
			WriteLine("            // ");
			WriteLine("            // ConditionalExecute");
			WriteLine("            // ");
			// GetCurrent{alias} is added before ValidateAuthorization. ConditionalExecute then
			// takes two rule set references, one as pre-conditions and one as pre-processing
			// rules.
			WriteLine("            this.ConditionalExecute.Activities.Add(this.GetCurrent{0});", SingularAlias);
			WriteLine("            this.ConditionalExecute.Activities.Add(this.ValidateAuthorization);");
			WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
			WriteLine("            rulesetreference2.RuleSetName = \"PreConditionRuleSet\";");
			WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference2;");
			WriteLine("            rulesetreference3.RuleSetName = \"PreProcessRuleSet\";");
			WriteLine("            this.ConditionalExecute.PreProcessRules = rulesetreference3;");
			WriteLine("            // ");
			WriteLine("            // Update{0}Workflow", SingularAlias);
			WriteLine("            // ");
			// Only ConditionalExecute is a direct child of the workflow; every other activity is
			// nested beneath it.
			WriteLine("            this.Activities.Add(this.ConditionalExecute);");
			WriteLine("            this.Name = \"Update{0}Workflow\";", SingularAlias);
			// Setting CanModifyActivities back to false closes the construction window opened at
			// the top of the method.
			WriteLine("            this.CanModifyActivities = false;");
			WriteLine();
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			// These field names must match the this.X names assigned in InitializeComponent above,
			// since these are the only declarations of those activities.
			WriteLine("        private SynchronousWorkflowActivity GetUpdated{0};", SingularAlias);
			WriteLine("        private SynchronousWorkflowActivity GetCurrent{0};", SingularAlias);
			WriteLine("        private ConditionalExecuteActivity ValidateAuthorization;");
			WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
			WriteLine("        private CodeActivity Update{0}Record;", SingularAlias);
			WriteLine("    }");
			WriteLine("}");
		}
	}
}
