/*
 * Generates the designer half of the partial class Create<SingularAlias>Workflow, and requires a
 * table with exactly one primary key column. Its InitializeComponent puts a single
 * ConditionalExecute activity, gated by "PreConditionRuleSet" and "PreProcessRuleSet", into the
 * workflow. Inside it come Insert<Alias>Record and then Get<Alias>, a synchronous call to
 * Get<Alias>Workflow. Get<Alias> takes the key from DataAccessInsertResponse and writes its
 * GetResponse into CreateResponse, so the inserted entity is read back after the insert. Every
 * member named by string here must exist in the class emitted by CreateEntityWorkflowCode.
 */
using System;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// <para typeparam="name"/><para>Service Create Request Workflow Designer</para></para>
	/// <para typeparam="description"/><para>Generates a C# class that represents
	/// the service implementation create request business workflow designer.</para></para>
	/// </summary>
	public class CreateEntityWorkflowDesigner : TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CreateEntityWorkflowDesigner"/> class.
		/// </summary>
		public CreateEntityWorkflowDesigner()
		{
			this.createFile = true;
			this.description = "Generates a C# class that represents the service implementation create request business workflow designer.";
			this.name = "Service Create Request Workflow Designer";
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the output file name.
		/// </summary>
		/// <value>The output file name.</value>
		public override string OutputFileName
		{
			get
			{
				// For example, "CreateCustomerWorkflow.Designer.cs", next to the
				// "CreateCustomerWorkflow.cs" written by the code template.
				return ClassName + ".Designer.cs";
			}
		}

		private string ClassName
		{
			get
			{
				// This has to match the format used by the code template. ProduceCode also repeats
				// "Create{0}Workflow" inline.
				return string.Format("Create{0}Workflow", SingularAlias);
			}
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
					// With a Domain, the folder follows the generated namespace; otherwise the
					// base value is used.
					return string.Format("{0}.{1}.Service\\BusinessWorkflows", BaseNamespace, ServiceName);
				}

				return base.OutputFolder;
			}
			set
			{
				// The stored value only takes effect while Domain is null.
				base.OutputFolder = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Produces the output.
		/// </summary>
		public override void ProduceCode()
		{
			if (Table.PrimaryKeyColumns().Count != 1)
			{
				// Zero or multiple key columns are rejected, because a single key value is passed
				// to the Get workflow.
				throw new Exception("Template only supports one primary key per table");
			}

			// The key column is used only to name the Get workflow's key parameter by its alias.
			global::SmartCode.Model.Column primaryKeyColumn = Table.PrimaryKeyColumns()[0];

			WriteLine("using System.Workflow.Activities;");
			WriteLine("using Cylarel.Framework.Workflow.Activities;");
			WriteLine();
			WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    partial class Create{0}Workflow", SingularAlias);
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
			// Activities are added while this is true, and it is set back to false at the end.
			WriteLine("            this.CanModifyActivities = true;");
			WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind1 = new System.Workflow.ComponentModel.ActivityBind();");
			WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding1 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
			WriteLine("            System.Workflow.ComponentModel.ActivityBind activitybind2 = new System.Workflow.ComponentModel.ActivityBind();");
			WriteLine("            System.Workflow.ComponentModel.WorkflowParameterBinding workflowparameterbinding2 = new System.Workflow.ComponentModel.WorkflowParameterBinding();");
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
			// The three activity fields are created first and configured below; their types must
			// match the field declarations at the end.
			WriteLine("            this.Get{0} = new Cylarel.Framework.Workflow.Activities.SynchronousWorkflowActivity();", SingularAlias);
			WriteLine("            this.Insert{0}Record = new System.Workflow.Activities.CodeActivity();", SingularAlias);
			WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
			WriteLine("            // ");
			WriteLine("            // Get{0}", SingularAlias);
			WriteLine("            // ");
			WriteLine("            this.Get{0}.Name = \"Get{0}\";", SingularAlias);
			WriteLine("            activitybind1.Name = \"Create{0}Workflow\";", SingularAlias);
			// The value returned by the insert is passed as the key. With key alias "CustomerId",
			// DataAccessInsertResponse is bound to the Get workflow parameter "CustomerId".
			WriteLine("            activitybind1.Path = \"DataAccessInsertResponse\";");
			WriteLine("            workflowparameterbinding1.ParameterName = \"{0}\";", GetColumnAlias(primaryKeyColumn));
			WriteLine("            workflowparameterbinding1.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind1)));");
			WriteLine("            activitybind2.Name = \"Create{0}Workflow\";", SingularAlias);
			WriteLine("            activitybind2.Path = \"CreateResponse\";");
			// The entity read back by the Get workflow is bound into CreateResponse.
			WriteLine("            workflowparameterbinding2.ParameterName = \"GetResponse\";");
			WriteLine("            workflowparameterbinding2.SetBinding(System.Workflow.ComponentModel.WorkflowParameterBinding.ValueProperty, ((System.Workflow.ComponentModel.ActivityBind)(activitybind2)));");
			WriteLine("            this.Get{0}.PropertyBindings.Add(workflowparameterbinding1);", SingularAlias);
			WriteLine("            this.Get{0}.PropertyBindings.Add(workflowparameterbinding2);", SingularAlias);
			// The placeholder indexes differ from the other lines here. With "Shop", "Sales" and
			// "Customer" this writes
			// typeof(Shop.Sales.Service.BusinessWorkflows.GetCustomerWorkflow) as the target of
			// this.GetCustomer.
			WriteLine("            this.Get{2}.TargetWorkflow = typeof({0}.{1}.Service.BusinessWorkflows.Get{2}Workflow);", BaseNamespace, ServiceName, SingularAlias);

			WriteLine("            // ");
			WriteLine("            // Insert{0}Record", SingularAlias);
			WriteLine("            // ");
			WriteLine("            this.Insert{0}Record.Name = \"Insert{0}Record\";", SingularAlias);
			// The handler Insert<Alias>Record_ExecuteCode is written by the code template; only
			// the wiring is here.
			WriteLine("            this.Insert{0}Record.ExecuteCode += new System.EventHandler(this.Insert{0}Record_ExecuteCode);", SingularAlias);
			WriteLine("            // ");
			WriteLine("            // ConditionalExecute");
			WriteLine("            // ");
			// Insert<Alias>Record is added before Get<Alias>, so the read-back that depends on
			// DataAccessInsertResponse comes after the insert in the tree.
			WriteLine("            this.ConditionalExecute.Activities.Add(this.Insert{0}Record);", SingularAlias);
			WriteLine("            this.ConditionalExecute.Activities.Add(this.Get{0});", SingularAlias);
			WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
			// Both rule sets are referenced only by name, so those names must exist among the rule
			// sets defined for the workflow.
			WriteLine("            rulesetreference1.RuleSetName = \"PreConditionRuleSet\";");
			WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference1;");
			WriteLine("            rulesetreference2.RuleSetName = \"PreProcessRuleSet\";");
			WriteLine("            this.ConditionalExecute.PreProcessRules = rulesetreference2;");
			WriteLine("            // ");
			WriteLine("            // Create{0}Workflow", SingularAlias);
			WriteLine("            // ");
			WriteLine("            this.Activities.Add(this.ConditionalExecute);");
			WriteLine("            this.Name = \"Create{0}Workflow\";", SingularAlias);
			WriteLine("            this.CanModifyActivities = false;");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			// The field names must match the assignments in InitializeComponent and the names used
			// in the bindings.
			WriteLine("        private SynchronousWorkflowActivity Get{0};", SingularAlias);
			WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
			WriteLine("        private CodeActivity Insert{0}Record;", SingularAlias);
			WriteLine("    }");
			WriteLine("}");
		}

		#endregion
	}
}
