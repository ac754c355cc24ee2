/*
 * Produces the C# source of a sequential workflow class that runs a search over the current table
 * through the data access layer. ClassName and OutputFolder fix the file name and folder, and
 * ProduceCode writes the class top to bottom with WriteLine. The emitted class holds five values,
 * each as a field plus property: a service search request, its data access counterpart, the data
 * access result list, a filter index and a service result list. Its single ExecuteCode handler
 * reads DataAccessSearchRequest and stores the result of the plural-named Search call on
 * DataAccessHandler.Current in DataAccessSearchResponse.
 */
using Cylarel.SmartCode.Templates.Utils;


namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
	/// <summary>
	/// The <see cref="SearchEntitiesWorkflowCode"/> 
	/// class is used to produce the business component 
	/// C# code for a service implementation Search request business workflow.
	/// </summary>
	public class SearchEntitiesWorkflowCode:
		TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Sets the inherited fields that mark this template as producing a file and give it a name
		/// and description.
		/// </summary>
		public SearchEntitiesWorkflowCode()
		{
			createFile = true;
			description = "Generates a C# class that represents the service implementation Search request business workflow.";
			name = "Service Search Request Workflow Code";

		}

		#endregion

		#region Properties

		public override string OutputFileName
		{
			get
			{
				return ClassName + ".cs";
			}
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
				// Uses the plural alias, so Orders gives SearchOrdersWorkflow and
				// SearchOrdersWorkflow.cs, while the types inside the generated class are built
				// from the singular alias.
				return string.Format("Search{0}Workflow", PluralAlias);
			}
		}

		public override string OutputFolder
		{
			get
			{
				// With a domain, the file goes to the namespace and service path, such as
				// Acme.Sales.Service\BusinessWorkflows. Without a domain the base class supplies
				// the folder.
				if (Domain != null)
				{
					return string.Format(@"{0}.{1}.Service\BusinessWorkflows", 
						BaseNamespace, ServiceName);
				}
				else return base.OutputFolder;

			}
			set { base.OutputFolder = value; }
		}

		#endregion

		#region Methods

		public override void ProduceCode()
		{
			WriteLine("using System;");
			// System.ComponentModel is imported because the generated fields and properties use
			// BindingList.
			WriteLine("using System.ComponentModel;");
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
			// The two literals are joined before formatting, so the {0} in the second half is
			// still filled with the singular alias.
			WriteLine("    /// class is a business workflow used to search for a " +
				"set of {0} items in the data access layer.",
				SingularAlias);
			WriteLine("    /// </summary>");
			// The class is partial and its constructor calls InitializeComponent, which is not
			// written here, so it must come from another part of the same class.
			WriteLine("    internal sealed partial class {0}: SequentialWorkflowActivity",
				ClassName);
			WriteLine("    {");

			// Write the declaration
			WriteLine("        #region Declarations");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the SearchRequest value.");
			WriteLine("        /// </summary>");
			WriteLine("        private {0}SearchRequest _searchRequest;",
				SingularAlias);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the DataAccessSearchRequest value.");
			WriteLine("        /// </summary>");
			WriteLine("        private {0}SearchEntity _dataAccessSearchRequest;",
				SingularAlias);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the DataAccessSearchResponse value.");
			WriteLine("        /// </summary>");
			// The data access result holds entity objects and the service result below holds the
			// plain singular type, so an alias of Order gives BindingList<OrderEntity> and
			// BindingList<Order>.
			WriteLine("        private BindingList<{0}Entity> _dataAccessSearchResponse;",
				SingularAlias);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the FilterIndex value.");
			WriteLine("        /// </summary>");
			WriteLine("        private int _filterIndex;");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the SearchResponse value.");
			WriteLine("        /// </summary>");
			WriteLine("        private BindingList<{0}> _searchResponse;",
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
			WriteLine("        /// Handles the ExecuteCode event of the Search{0}Records control.",
				SingularAlias);
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
			WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>" );
			// The handler name uses the singular alias, as in SearchOrderRecords_ExecuteCode,
			// while the data access method it calls uses the plural alias, as in SearchOrders.
			WriteLine("        private void Search{0}Records_ExecuteCode(object sender, EventArgs e)",
				SingularAlias);
			WriteLine("        {");
			WriteLine("            // Call the data access handler");
			// The handler reads whatever DataAccessSearchRequest holds when it runs and overwrites
			// DataAccessSearchResponse with the call's result. SearchRequest, FilterIndex and
			// SearchResponse are not touched here.
			WriteLine("            DataAccessSearchResponse = DataAccessHandler.Current.Search{0}(DataAccessSearchRequest);",
				PluralAlias);
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");

			// Write the properties
			WriteLine();
			WriteLine("        #region Properties");

			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the search request.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The search request.</value>" );
			WriteLine("        public {0}SearchRequest SearchRequest", 
				SingularAlias);
			WriteLine("        {");
			// This call passes no format arguments, and its braces are written single, unlike the
			// calls above that supply arguments and double them.
			WriteLine("            get { return _searchRequest; }");
			WriteLine("            set { _searchRequest = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the data access Search request.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The data access Search request.</value>" );
			WriteLine("        public {0}SearchEntity DataAccessSearchRequest", 
				SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _dataAccessSearchRequest; }");
			WriteLine("            set { _dataAccessSearchRequest = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the data access Search response.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The data access Search response.</value>" );
			WriteLine("        public BindingList<{0}Entity> DataAccessSearchResponse", 
				SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _dataAccessSearchResponse; }");
			WriteLine("            set { _dataAccessSearchResponse = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the index of the filter.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The index of the filter.</value>" );
			// FilterIndex is a plain int and the generated handler never reads it.
			WriteLine("        public int FilterIndex");
			WriteLine("        {");
			WriteLine("            get { return _filterIndex; }");
			WriteLine("            set { _filterIndex = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the search response.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The search response.</value>" );
			WriteLine("        public BindingList<{0}> SearchResponse", 
				SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _searchResponse; }");
			WriteLine("            set { _searchResponse = value; }");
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
