/*
 * Generates, for one table, the designer half of the partial class Get{Alias}Workflow, saved as
 * Get{Alias}Workflow.Designer.cs. The emitted InitializeComponent builds a two-level activity
 * tree. The inner level is one CodeActivity, Select{Alias}Record, whose ExecuteCode event is wired
 * to Select{Alias}Record_ExecuteCode. That activity is wrapped in a ConditionalExecuteActivity
 * carrying three named rule set references, and the wrapper becomes the workflow's only child. The
 * handler method is not emitted here, so the other half of the partial class must declare it for
 * the result to compile. BusinessHandler runs this class through typeof(Get{Alias}Workflow).
 */
using System;

using SmartCode.Model;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// The <see cref="GetEntityWorkflowDesigner"/>
	/// class is used to generate the code for the get entity business workflow designer.
	/// </summary>
	/// <returns>a C# class</returns>
	public class GetEntityWorkflowDesigner : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GetEntityWorkflowDesigner"/> class.
		/// </summary>
		public GetEntityWorkflowDesigner()
		{
			this.createFile = true;

			this.description = "Generates a C# class that represents the service implementation get request business workflow designer.";
			this.name = "Service Get Request Workflow Designer";
		}

		/// <summary>
		/// Gets the output file name.
		/// </summary>
		/// <value>The output file name.</value>
		public override string OutputFileName
		{
			get
			{
				// The ".Designer.cs" suffix gives this file the same base name as the hand-edited
				// half of the partial class, so the two files pair up.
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
				// A SingularAlias of "Order" gives GetOrderWorkflow, the type name that
				// BusinessHandler passes to ExecuteWorkflow.
				return string.Format("Get{0}Workflow", this.SingularAlias);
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
				if (null != Domain)
				{
					// The verbatim string keeps the backslash, which places the file in a
					// BusinessWorkflows subfolder of the service project, matching the namespace
					// emitted below.
					return string.Format(@"{0}.{1}.Service\BusinessWorkflows", BaseNamespace, this.ServiceName);
				}
				else
				{
					return base.OutputFolder;
				}
			}
			set
			{
				base.OutputFolder = value;
			}
		}
		
		/// <summary>
		/// Generates the class code.
		/// </summary>
		public override void ProduceCode()
		{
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
			// Windows Workflow Foundation only accepts changes to the activity tree while
			// CanModifyActivities is true, so it is set here and cleared again at the end of
			// InitializeComponent.
			WriteLine("            this.CanModifyActivities = true;");
			// All three references are created first and named later. Each one carries only a rule
			// set name, which must match a rule set defined for the workflow.
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference1 = new System.Workflow.Activities.Rules.RuleSetReference();");
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference2 = new System.Workflow.Activities.Rules.RuleSetReference();");
			WriteLine("            System.Workflow.Activities.Rules.RuleSetReference rulesetreference3 = new System.Workflow.Activities.Rules.RuleSetReference();");
			WriteLine("            this.Select{0}Record = new System.Workflow.Activities.CodeActivity();", this.SingularAlias);
			WriteLine("            this.ConditionalExecute = new Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity();");
			WriteLine("            // ");
			WriteLine("            // Select{0}Record", this.SingularAlias);
			WriteLine("            // ");
			WriteLine("            this.Select{0}Record.Name = \"Select{0}Record\";", this.SingularAlias);
			WriteLine("            this.Select{0}Record.ExecuteCode += new System.EventHandler(this.Select{0}Record_ExecuteCode);", this.SingularAlias);
			WriteLine("            // ");
			WriteLine("            // ConditionalExecute");
			WriteLine("            // ");
			// The code activity is added as a child of ConditionalExecute, so it runs under that
			// activity rather than directly under the workflow.
			WriteLine("            this.ConditionalExecute.Activities.Add(this.Select{0}Record);", this.SingularAlias);
			WriteLine("            this.ConditionalExecute.Name = \"ConditionalExecute\";");
			WriteLine("            rulesetreference1.RuleSetName = \"PostConditionRuleSet\";");
			WriteLine("            this.ConditionalExecute.PostConditionRules = rulesetreference1;");
			WriteLine("            rulesetreference2.RuleSetName = \"PostProcessRuleSet\";");
			WriteLine("            this.ConditionalExecute.PostProcessRules = rulesetreference2;");
			WriteLine("            rulesetreference3.RuleSetName = \"PreConditionRuleSet\";");
			WriteLine("            this.ConditionalExecute.PreConditionRules = rulesetreference3;");
			WriteLine("            // ");
			WriteLine("            // Get{0}Workflow", this.SingularAlias);
			WriteLine("            // ");
			// The workflow's only top-level activity is the conditional wrapper, and its Name
			// repeats the class name.
			WriteLine("            this.Activities.Add(this.ConditionalExecute);");
			WriteLine("            this.Name = \"Get{0}Workflow\";", this.SingularAlias);
			WriteLine("            this.CanModifyActivities = false;");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			// These field names must be the same as the ones assigned in InitializeComponent,
			// because the emitted method refers to them through this.
			WriteLine("        private ConditionalExecuteActivity ConditionalExecute;");
			WriteLine("        private CodeActivity Select{0}Record;", this.SingularAlias);
			WriteLine("    }");
			WriteLine("}");
		}
	}
}
