/*
 * Emits the hand-edited half of a partial sequential workflow class that updates one table row
 * through the data access layer, naming every type and member after the table's SingularAlias.
 * OutputFileName and ProduceCode share ClassName, so the file name and the emitted class name
 * always agree. The emitted fields, properties and ExecuteCode handler are bound or subscribed by
 * name from the designer half that UpdateEntityWorkflowDesigner writes. Renaming any of them here
 * means changing that template too. The emitted constructor calls InitializeComponent, which
 * exists only in that designer half.
 */
using System;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// <para typeparam="name"/><para>Service Update Request Workflow Code</para></para>
	/// <para typeparam="description"/><para>Generates a C# class that represents
	/// the service implementation update request business workflow.</para></para>
	/// </summary>
	public class UpdateEntityWorkflowCode : TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="UpdateEntityWorkflowCode"/> class.
		/// </summary>
		public UpdateEntityWorkflowCode()
		{
			this.createFile = true;
			this.description = "Generates a C# class that represents the service implementation update request business workflow.";
			this.name = "Service Update Request Workflow Code";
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
				// For a SingularAlias of Customer this yields UpdateCustomerWorkflow.cs.
				return ClassName + ".cs";
			}
		}

		/// <summary>
		/// Shared by OutputFileName and ProduceCode. It must produce the same name the designer
		/// template computes, or the two partial halves will not join into one class.
		/// </summary>
		private string ClassName
		{
			get
			{
				return string.Format("Update{0}Workflow", SingularAlias);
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
				// With a Domain set, the folder is built from BaseNamespace and ServiceName. For
				// example, Demo and Orders give Demo.Orders.Service\BusinessWorkflows, where the
				// escaped backslash is one character. Otherwise whatever was stored through the
				// setter is returned.
				if (Domain != null)
				{
					return string.Format("{0}.{1}.Service\\BusinessWorkflows", BaseNamespace, ServiceName);
				}

				return base.OutputFolder;
			}
			set
			{
				// The setter only stores into the base; while a Domain is set, the getter ignores
				// what is stored here.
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
			// Each WriteLine call emits one line of the generated file, and placeholders such as
			// {0} are filled from the trailing arguments.
			WriteLine("using System;");
			WriteLine("using System.Workflow.Activities;");
			WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);
			WriteLine();
			WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is a business workflow used to update a {0} item in the data access layer.", SingularAlias);
			WriteLine("    /// </summary>");
			// The emitted class is partial and derives from SequentialWorkflowActivity. Its other
			// half, holding InitializeComponent and the activity fields, is written by
			// UpdateEntityWorkflowDesigner.
			WriteLine("    internal sealed partial class {0}: SequentialWorkflowActivity", ClassName);
			WriteLine("    {");
			WriteLine("        #region Declarations");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the UpdateRequest value.");
			WriteLine("        /// </summary>");
			WriteLine("        private {0}UpdateRequest _updateRequest;", SingularAlias);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the Current{0}Entity value.", SingularAlias);
			WriteLine("        /// </summary>");
			// Both {0} placeholders take the same alias, e.g. private CustomerEntity
			// _currentCustomerEntity;.
			WriteLine("        private {0}Entity _current{0}Entity;", SingularAlias);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the DataAccessUpdateRequest value.");
			WriteLine("        /// </summary>");
			WriteLine("        private {0}UpdateEntity _dataAccessUpdateRequest;", SingularAlias);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the {0} value.", SingularAlias);
			WriteLine("        /// </summary>");
			WriteLine("        private {0} _updateResponse;", SingularAlias);
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			WriteLine("        #region Constructors");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
			WriteLine("        /// </summary>");
			WriteLine("        public {0}()", ClassName);
			WriteLine("        {");
			WriteLine("            InitializeComponent();");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			WriteLine("        #region Methods");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Handles the ExecuteCode event of the Update{0}Record control.", SingularAlias);
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
			WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>");
			// This handler name must match the one the designer template subscribes to the
			// ExecuteCode event of the Update{alias}Record CodeActivity.
			WriteLine("        private void Update{0}Record_ExecuteCode(object sender, EventArgs e)", SingularAlias);
			WriteLine("        {");
			WriteLine("            // Call the data access handler");
			// The emitted call hands the DataAccessUpdateRequest property to
			// DataAccessHandler.Current.Update{alias}.
			WriteLine("            DataAccessHandler.Current.Update{0}(DataAccessUpdateRequest);", SingularAlias);
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			WriteLine("        #region Properties");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the update request.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The update request.</value>");
			// UpdateRequest is a binding source: the designer binds UpdateRequest.{primary key
			// alias} into both child Get workflows.
			WriteLine("        public {0}UpdateRequest UpdateRequest", SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _updateRequest; }");
			WriteLine("            set { _updateRequest = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the current {0} entity.", SingularAlias);
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The current {0} entity.</value>", SingularAlias);
			// Current{alias}Entity receives the DataAccessSelectResponse parameter of the
			// designer's GetCurrent activity.
			WriteLine("        public {0}Entity Current{0}Entity", SingularAlias);
			WriteLine("        {");
			// Braces are doubled because this call passes a format argument; each pair is written
			// out as a single brace.
			WriteLine("            get {{ return _current{0}Entity; }}", SingularAlias);
			WriteLine("            set {{ _current{0}Entity = value; }}", SingularAlias);
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the data access update request.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The data access update request.</value>");
			WriteLine("        public {0}UpdateEntity DataAccessUpdateRequest", SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _dataAccessUpdateRequest; }");
			WriteLine("            set { _dataAccessUpdateRequest = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the update response.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The update response.</value>");
			// UpdateResponse receives the GetResponse parameter of the designer's GetUpdated
			// activity.
			WriteLine("        public {0} UpdateResponse", SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _updateResponse; }");
			WriteLine("            set { _updateResponse = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine("    }");
			WriteLine();
			WriteLine("}");
		}

		#endregion
	}
}
