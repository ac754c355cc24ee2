/*
 * Produces the C# source of a sequential workflow class that deletes one record of the current
 * table through the data access layer. The constructor fills the inherited template metadata,
 * ClassName and OutputFolder decide the file name and folder, and ProduceCode writes the whole
 * class top to bottom with WriteLine. The emitted class keeps one field and property per primary
 * key column plus a current entity. Its ExecuteCode handler passes the key properties, in
 * key-column order, to a Delete method on DataAccessHandler.Current.
 */
namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// The <see cref="RemoveEntityWorkflowCode"/>
	/// class is used to produce the business component 
	/// C# code for a service implementation remove request business workflow.
	/// </summary>
	public class RemoveEntityWorkflowCode:
		TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Sets the inherited fields that mark this template as producing a file and give it a name
		/// and description.
		/// </summary>
		public RemoveEntityWorkflowCode()
		{
			createFile = true;
			description = "Generates a C# class that represents the service implementation remove request business workflow.";
			name = "Service Remove Request Workflow Code";

		}
		#endregion

		#region Accessors

		/// <summary>
		/// Gets the class name.
		/// </summary>
		/// <value>The class name.</value>
		private string ClassName
		{
			get
			{
				// Puts the singular alias into the generated type name: an alias of Order gives
				// RemoveOrderWorkflow, and the output file is then RemoveOrderWorkflow.cs.
				return string.Format("Remove{0}Workflow", SingularAlias);
			}
		}

		public override string OutputFolder
		{
			get
			{
				// With a domain, the path is built from the namespace and service, so Acme and
				// Sales give Acme.Sales.Service\BusinessWorkflows; the verbatim string keeps the
				// backslash literal. Without a domain the base class supplies the folder, and the
				// setter also stores its value there.
				if (Domain != null)
				{
					return string.Format(@"{0}.{1}.Service\BusinessWorkflows", 
						BaseNamespace, ServiceName);
				}
				else return base.OutputFolder;

			}
			set { base.OutputFolder = value; }
		}

		public override string OutputFileName
		{
			get
			{
				return ClassName + ".cs";
			}
		}

		#endregion

		public override void ProduceCode()
		{
			WriteLine("using System;");
			WriteLine("using System.Workflow.Activities;");
			WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, 
				ServiceName);
			WriteLine();
			WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", 
				BaseNamespace, ServiceName);
			WriteLine("{");

			// Write the comments for the class
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/>",
				BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is a business workflow used to remove a {0} item from the data access layer.",
				SingularAlias);
			WriteLine("    /// </summary>");
			// The generated class is partial and its constructor calls InitializeComponent, which
			// is not written here, so it has to come from another part of the same class.
			WriteLine("    internal sealed partial class {0}: SequentialWorkflowActivity",
				ClassName);
			WriteLine("    {");

			// Write the declaration
			WriteLine("        #region Declarations");

			// Collects the key column aliases as a comma-separated argument list while the fields
			// are written, so keys OrderId and LineNo give OrderId, LineNo. The list must be
			// complete before the Delete call below is emitted. With no key columns it stays empty
			// and the call is written with no arguments.
			string primaryKeyColumns = string.Empty;

			foreach (global::SmartCode.Model.Column column in Table.PrimaryKeyColumns())
			{
				WriteLine();
				WriteLine("        /// <summary>");
				WriteLine("        /// Stores the {0} value.",
					GetColumnAlias(column));
				WriteLine("        /// </summary>");
				// Each key gets a private field named from the camel-cased alias, and the property
				// accessors written later use that same name.
				WriteLine("        private {0} _{1};",
					column.NetDataType,
					Utils.StringHelper.ToCamelCase(GetColumnAlias(column)));

				// The separator is added only once the list already holds an alias, so the list
				// never starts with a comma.
				if (!string.IsNullOrEmpty(primaryKeyColumns))
				{
					primaryKeyColumns += ", ";
				}

				primaryKeyColumns += GetColumnAlias(column);
			}

			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the Current{0}Entity value.",
				SingularAlias);
			WriteLine("        /// </summary>");
			WriteLine("        private {0}Entity _current{0}Entity;",
				SingularAlias);
			WriteLine();
			WriteLine("        #endregion");

			// Write the constructors
			WriteLine();
			WriteLine("        #region Constructors");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/> class.",
				BaseNamespace, ServiceName, ClassName);
			WriteLine("        /// </summary>");
			WriteLine("        public {0}()", ClassName);
			WriteLine("        {");
			WriteLine("            InitializeComponent();");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");

			// Write the methods
			WriteLine();
			WriteLine("        #region Methods");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Handles the ExecuteCode event of the Delete{0}Record control.",
				SingularAlias);
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
			WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>" );
			WriteLine("        private void Delete{0}Record_ExecuteCode(object sender, EventArgs e)",
				SingularAlias);
			WriteLine("        {");
			WriteLine("            // Call the data access handler");
			// The arguments are the public key properties rather than the fields, in the order of
			// the first loop.
			WriteLine("            DataAccessHandler.Current.Delete{0}({1});",
				SingularAlias, primaryKeyColumns);
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");

			// Write the properties
			WriteLine();
			WriteLine("        #region Properties");

			foreach (global::SmartCode.Model.Column column in Table.PrimaryKeyColumns())
			{
				WriteLine();
				WriteLine("        /// <summary>");
				WriteLine("        /// Gets or sets the {0}.",
					GetColumnAlias(column));
				WriteLine("        /// </summary>");
				WriteLine("        /// <value>The {0}.</value>",
					GetColumnAlias(column));
				WriteLine("        public {0} {1}",
					column.NetDataType,
					GetColumnAlias(column));
				WriteLine("        {");
				// The doubled braces become single braces in the output because this call formats
				// its text with arguments.
				WriteLine("            get {{ return _{0}; }}",
					Utils.StringHelper.ToCamelCase(GetColumnAlias(column)));
				WriteLine("            set {{ _{0} = value; }}",
					Utils.StringHelper.ToCamelCase(GetColumnAlias(column)));
				WriteLine("        }");
			}

			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the current {0}.",
				SingularAlias);
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The current {0}.</value>",
				SingularAlias);
			WriteLine("        public {0}Entity Current{0}Entity",
				SingularAlias);
			WriteLine("        {");
			WriteLine("            get {{ return _current{0}Entity; }}",
				SingularAlias);
			WriteLine("            set {{ _current{0}Entity = value; }}",
				SingularAlias);
			WriteLine("        }");

			WriteLine();
			WriteLine("        #endregion");
			WriteLine("    }");
			WriteLine();
			WriteLine("}");
		}
	}
}
