/*
 * Generates the hand-written half of a partial Windows Workflow Foundation class that updates one
 * record of a table, writing the C# through WriteLine. ProduceCode writes fields for an update
 * request, the current entity, the data access update entity and the update response. It also
 * writes a constructor that calls InitializeComponent, an Update{alias}Record_ExecuteCode handler
 * and properties over the fields. The class name, file name and folder come from SingularAlias,
 * BaseNamespace and ServiceName. Unlike the create and remove templates, it reads no key column
 * and checks none of the table's keys.
 */
using System;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	/// <summary>
	/// The <see cref="Cylarel.SmartCode.Templates.ServiceContracts.UpdateEntityWorkflowCode"/>
	/// class is the code template for the service implementation update request business workflow.
	/// </summary>
	public class UpdateEntityWorkflowCode : TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the Cylarel.SmartCode.Templates.ServiceContracts.UpdateEntityWorkflowCode class.
		/// </summary>
		public UpdateEntityWorkflowCode()
		{
			// Sets the inherited fields that mark this template as producing a file and give it
			// its description and display name.
			createFile = true;
			description = "Generates a C# class that represents the service implementation update request business workflow.";
			name = "Service Update Request Workflow Code";
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the output file name for the generated code.
		/// </summary>
		public override String OutputFileName
		{
			get
			{
				return ClassName + ".cs";
			}
		}

		/// <summary>
		/// Gets the name of the class.
		/// </summary>
		/// <value>The name of the class.</value>
		private String ClassName
		{
			get
			{
				// For "Order" this gives "UpdateOrderWorkflow", used as the class and constructor
				// names and, with ".cs" added, as OutputFileName.
				return String.Format("Update{0}Workflow", SingularAlias);
			}
		}

		/// <summary>
		/// Gets or sets the output folder for the generated code.
		/// </summary>
		public override String OutputFolder
		{
			get
			{
				// A set Domain makes the folder computed and the setter's value ignored; "Shop"
				// and "Sales" give "Shop.Sales.Service\BusinessWorkflows".
				if (this.Domain != null)
				{
					return String.Format("{0}.{1}.Service\\BusinessWorkflows", BaseNamespace, ServiceName);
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
		/// Produces the code for the template
		/// </summary>
		public override void ProduceCode()
		{
			// No primary key check is made here, because none of the generated members depends on
			// the key column.
			this.WriteLine("using System;");

			this.WriteLine("using System.Workflow.Activities;");
			this.WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);
			WriteLine();
			this.WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);

			this.WriteLine("{");
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			this.WriteLine("    /// class is a business workflow used to update a {0} item in the data access layer.", SingularAlias);
			this.WriteLine("    /// </summary>");
			// The generated constructor calls InitializeComponent, which this template does not
			// write, so a partial half that defines it must exist for the output to compile.
			this.WriteLine("    internal sealed partial class {0}: SequentialWorkflowActivity", ClassName);
			this.WriteLine("    {");
			this.WriteLine("        #region Declarations");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the UpdateRequest value.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        private {0}UpdateRequest _updateRequest;", SingularAlias);
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the Current{0}Entity value.", SingularAlias);
			this.WriteLine("        /// </summary>");
			// For "Order" this writes "private OrderEntity _currentOrderEntity;", with the alias
			// appearing in both the type and the field name.
			this.WriteLine("        private {0}Entity _current{0}Entity;", SingularAlias);
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the DataAccessUpdateRequest value.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        private {0}UpdateEntity _dataAccessUpdateRequest;", SingularAlias);
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the {0} value.", SingularAlias);
			this.WriteLine("        /// </summary>");
			// The response is typed as the bare SingularAlias, unlike the {alias}UpdateRequest
			// input and the {alias}UpdateEntity passed to the data access layer.
			this.WriteLine("        private {0} _updateResponse;", SingularAlias);
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Constructors");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
			this.WriteLine("        /// </summary>");
			this.WriteLine("        public {0}()", ClassName);
			this.WriteLine("        {");
			this.WriteLine("            InitializeComponent();");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Methods");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Handles the ExecuteCode event of the Update{0}Record control.", SingularAlias);
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
			this.WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>");
			this.WriteLine("        private void Update{0}Record_ExecuteCode(object sender, EventArgs e)", SingularAlias);
			this.WriteLine("        {");
			this.WriteLine("            // Call the data access handler");
			// The handler only passes DataAccessUpdateRequest to the data access layer and assigns
			// nothing from the call. Nothing in this half sets UpdateResponse or
			// Current{alias}Entity.
			this.WriteLine("            DataAccessHandler.Current.Update{0}(DataAccessUpdateRequest);", SingularAlias);
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Properties");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the update request.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The update request.</value>");
			this.WriteLine("        public {0}UpdateRequest UpdateRequest", SingularAlias);
			this.WriteLine("        {");
			this.WriteLine("            get { return _updateRequest; }");
			this.WriteLine("            set { _updateRequest = value; }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the current {0} entity.", SingularAlias);
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The current {0} entity.</value>", SingularAlias);
			this.WriteLine("        public {0}Entity Current{0}Entity", SingularAlias);
			this.WriteLine("        {");
			// The braces are doubled because this call passes SingularAlias as a format argument,
			// so they come out as single braces. Calls without arguments, such as the
			// UpdateRequest accessors, keep their single braces as written.
			this.WriteLine("            get {{ return _current{0}Entity; }}", SingularAlias);
			this.WriteLine("            set {{ _current{0}Entity = value; }}", SingularAlias);
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the data access update request.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The data access update request.</value>");
			this.WriteLine("        public {0}UpdateEntity DataAccessUpdateRequest", SingularAlias);
			this.WriteLine("        {");
			this.WriteLine("            get { return _dataAccessUpdateRequest; }");
			this.WriteLine("            set { _dataAccessUpdateRequest = value; }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the update response.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The update response.</value>");
			this.WriteLine("        public {0} UpdateResponse", SingularAlias);
			this.WriteLine("        {");
			this.WriteLine("            get { return _updateResponse; }");
			this.WriteLine("            set { _updateResponse = value; }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine("    }");
			WriteLine();
			this.WriteLine("}");
		}
		#endregion
	}
}
