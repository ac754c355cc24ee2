/*
 * Emits a C# class named DataAccessHandler in BaseNamespace.ServiceName.Service that implements
 * the I{ServiceName}Contract interface written by the DataAccess template, forwarding each call to
 * a data agent. The generated class hides its constructor and hands out one shared instance
 * through a static Current property. Inside that instance, a private DataAccessInstance property
 * creates a {ServiceName}DataAgent on first use and reuses it afterwards. For every table,
 * ProduceCode writes Insert, Select, Search, Update and Delete methods whose signatures line up
 * with the interface, and each body is a single call to the same-named method on
 * DataAccessInstance. The emitted text is ordered as declarations, constructor, methods and then
 * properties.
 */
using System;
using System.ComponentModel;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation
{
	/// <summary>
	/// Generates C# code for the service implementation.
	/// </summary>
	public class DataAccessHandler : ProjectTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessHandler"/> class.
		/// </summary>
		public DataAccessHandler()
		{
			this.createFile = true;
			this.description = "Generates a C# class that represents a service data access handler";
			this.name = "Service Data Access Handler";
			this.IsProjectTemplate = true;
			
		}
	
		#region Properties

		/// <summary>
		/// Gets the name of the output file.
		/// </summary>
		/// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			// The file name is always "DataAccessHandler.cs" because ClassName is fixed and,
			// unlike the interface name, does not depend on the service.
			get { return this.ClassName + ".cs"; }
		}

		/// <summary>
		/// Gets the name of the class.
		/// </summary>
		/// <value>The name of the class.</value>
		private string ClassName
		{
			get { return "DataAccessHandler"; } 
		}

		/// <summary>
		/// Gets or sets the output folder.
		/// </summary>
		/// <value>The output folder.</value>
		public override string OutputFolder
		{
			get
			{
				// With a Domain, the folder is the Service project folder; for example,
				// BaseNamespace "Acme" and ServiceName "Orders" give "Acme.Orders.Service". A
				// value stored through the setter comes back only when Domain is null.
				if (this.Domain != null)
				{
					return string.Format("{0}.{1}.Service", BaseNamespace, ServiceName);
				}

				return base.OutputFolder;
			}
			set
			{
				base.OutputFolder = value;
			}
		}

		#endregion

		/// <summary>
		/// Produces the code.
		/// </summary>
		public override void ProduceCode()
		{
			// Write using statements
			this.WriteLine("using System;");
			this.WriteLine("using System.ComponentModel;");
			// The generated class names the contract interface and the data agent type without
			// namespace qualification, so it relies on these using directives to resolve them.
			this.WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);
			this.WriteLine("using {0}.{1}.DataAccess.SqlServer;", BaseNamespace, ServiceName);
			
			this.WriteLine();

			// Write the namespace
			this.WriteLine("namespace {0}.{1}.Service", BaseNamespace, ServiceName);
			this.WriteLine("{");

			// Write the class definition
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.Service.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			this.WriteLine("    /// class is used to invoke the data access logic of the {0} service.", ServiceName);
			this.WriteLine("    /// </summary>");
			// The class implements the contract written by the DataAccess template, so every
			// method written in the table loop below has to match a member of that interface by
			// name, return type and parameter types, or the generated project will not compile.
			this.WriteLine("    internal partial class {0} : I{1}Contract",
				ClassName,
				ServiceName);

			this.WriteLine("    {");



			#region Declarations

			// Write the class definition
			this.WriteLine("        #region Declarations");
			this.WriteLine();

			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the singleton reference.");
			this.WriteLine("        /// </summary>");
			// This static field backs the Current property written later in the same class.
			this.WriteLine("        private static {0} _singleton;", ClassName);
			this.WriteLine();

			this.WriteLine("        /// Stores the DataAccessInstance value.");
			// This per-instance field caches the data agent that DataAccessInstance creates on
			// first use.
			this.WriteLine("        private I{0}Contract _dataAccessInstance;", ServiceName);
			this.WriteLine();

			this.WriteLine("        #endregion");
			this.WriteLine();

			#endregion

			#region Constructors

			this.WriteLine("        #region Constructors");
			this.WriteLine();

			// Write default constructor
			this.WriteLine("        /// <summary>");
			this.WriteLine(
				"        /// Initializes a new instance of the <see cref=\"{0}.{1}.Service.{2}\"/> class.",
				BaseNamespace,
				ServiceName,
				ClassName);
				
			this.WriteLine("        /// </summary>");
			// The private, empty constructor stops code outside the generated class from creating
			// instances, which leaves Current as the way to get one.
			this.WriteLine("        private {0}()", ClassName);
			this.WriteLine("        {");
			this.WriteLine("        }");
			
			this.WriteLine();

			this.WriteLine("        #endregion");
			this.WriteLine();

			#endregion

			#region Methods

			this.WriteLine("        #region Methods");
			this.WriteLine();

			// Iterate tables
			foreach (Table table in this.Domain.ConnectionInfo.Tables)
			{
				// Get the table information
				string tableSingularAlias = GetTableSingularAlias(table);
				string tablePluralAlias = GetTablePluralAlias(table);

				// The same single-key rule as in the contract template applies here: a table
				// without exactly one key column throws and stops generation partway through the
				// output.
				if (table.PrimaryKeyColumns().Count != 1)
				{
					throw new Exception("Template only supports one primary key per table");
				}

				Column primaryKeyColumn = table.PrimaryKeyColumns()[0];

				this.WriteLine("        #region {0} methods", tableSingularAlias);
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Inserts a {0} record.", tableSingularAlias);
				this.WriteLine("        /// </summary>");
				this.WriteLine("        /// <param name=\"request\">The request.</param>");
				this.WriteLine("        /// <returns>");
				this.WriteLine("        /// A ");
				this.WriteLine("        /// <see cref=\"{0}\"/>", primaryKeyColumn.NetDataType);
				this.WriteLine("        /// object.");
				this.WriteLine("        /// </returns>");
				// Each generated body only forwards to DataAccessInstance, so the handler adds no
				// logic of its own. The return type is the key column's .NET type, matching the
				// interface's Insert.
				this.WriteLine("        public {0} Insert{1}({1}InsertEntity request)", primaryKeyColumn.NetDataType, tableSingularAlias);
				this.WriteLine("        {");
				this.WriteLine("            return DataAccessInstance.Insert{0}(request);", tableSingularAlias);
				this.WriteLine("        }");
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Selects a {0} record.", tableSingularAlias);
				this.WriteLine("        /// </summary>");

				// Unlike the contract template, these param names use the column alias as written,
				// without camel casing, to match the parameter names built below.
				foreach (Column primaryColumn in table.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {0}.</param>",
						GetColumnAlias(primaryColumn));
				}

				this.WriteLine("        /// <returns>");
				this.WriteLine("        /// A ");
				this.WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, tableSingularAlias);
				this.WriteLine("        /// object.");
				this.WriteLine("        /// </returns>");

				// parameters is the declaration list, e.g. "System.Int32 Id", and
				// parametersNoDeclare is the matching argument list, e.g. "Id", used to pass the
				// same values on to the data agent. With one key column, each holds one entry.
				string parameters = string.Empty;

				string parametersNoDeclare = string.Empty;

				for(int i = 0; i < table.PrimaryKeyColumns().Count; i++)
				{
					Column primaryKeyInformation = table.PrimaryKeyColumns()[i];

					if (i > 1)
					{
						parameters += ", ";
						parametersNoDeclare += ", ";
					}

					parameters += primaryKeyInformation.NetDataType + " " + GetColumnAlias(primaryKeyInformation);
					parametersNoDeclare += GetColumnAlias(primaryKeyInformation);
				}

				// C# lets an implementing method name its parameters differently from the
				// interface, so these uncased names still satisfy the camel-cased interface
				// signature.
				this.WriteLine(
					string.Format("        public {0}Entity Select{0}(" + parameters + ")",
					tableSingularAlias));
				this.WriteLine("        {");
				this.WriteLine("            return DataAccessInstance.Select{0}({1});",
					tableSingularAlias,
					parametersNoDeclare);
				this.WriteLine("        }");
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Searches the {0} records.", tableSingularAlias);
				this.WriteLine("        /// </summary>");
				this.WriteLine("        /// <param name=\"request\">The request.</param>");
				this.WriteLine("        /// <returns>");
				this.WriteLine("        /// A list of");
				this.WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, tableSingularAlias);
				this.WriteLine("        /// objects.");
				this.WriteLine("        /// </returns>");
				this.WriteLine("        public BindingList<{0}Entity> Search{1}({0}SearchEntity request)", tableSingularAlias, tablePluralAlias);
				this.WriteLine("        {");
				// Search uses the plural alias on both sides of the call, e.g. SearchCustomers
				// forwarding to DataAccessInstance.SearchCustomers.
				this.WriteLine("            return DataAccessInstance.Search{0}(request);", tablePluralAlias);
				this.WriteLine("        }");
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Updates a {0} record.", tableSingularAlias);
				this.WriteLine("        /// </summary>");
				this.WriteLine("        /// <param name=\"request\">The request.</param>");
				this.WriteLine("        public void Update{0}({0}UpdateEntity request)", tableSingularAlias);
				this.WriteLine("        {");
				this.WriteLine("            DataAccessInstance.Update{0}(request);", tableSingularAlias);
				this.WriteLine("        }");
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Deletes a {0}.", tableSingularAlias);
				this.WriteLine("        /// </summary>");

				foreach (Column primaryColumn in table.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {0}.</param>",
						GetColumnAlias(primaryColumn));
				}
				
				

				// Delete reuses both lists built for Select, so it takes and forwards the same key
				// argument.
				this.WriteLine(
					string.Format("        public void Delete{0}(" + parameters + ")",
					tableSingularAlias));
				this.WriteLine("        {");
				this.WriteLine("            DataAccessInstance.Delete{0}({1});", 
					tableSingularAlias,
					parametersNoDeclare);
				this.WriteLine("        }");
				this.WriteLine();

				this.WriteLine("        #endregion");
				this.WriteLine();
			}

			this.WriteLine("        #endregion");
			this.WriteLine();

			#endregion

			#region Properties

			this.WriteLine("        #region Properties");
			this.WriteLine();

			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets the current instance.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The current instance.</value>");
			// Current creates the instance on the first read, when _singleton is null, and returns
			// that stored instance on every later read.
			this.WriteLine("        public static {0} Current", ClassName);
			this.WriteLine("        {");
			this.WriteLine("            get");
			this.WriteLine("            {");
			this.WriteLine("                // Check if the instance exists");
			this.WriteLine("                if (_singleton != null)");
			this.WriteLine("                {");
			this.WriteLine("                    // Return the instance");
			this.WriteLine("                    return _singleton;");
			this.WriteLine("                }");
			this.WriteLine();
			this.WriteLine("                // Create the instance");
			this.WriteLine("                _singleton = new {0}();", ClassName);
			this.WriteLine();
			this.WriteLine("                // Return the instance");
			this.WriteLine("                return _singleton;");
			this.WriteLine("            }");
			this.WriteLine("        }");
			this.WriteLine();

			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the data access instance.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The data access instance.</value>");
			// DataAccessInstance is typed as the contract interface, but its only assignment
			// constructs a {ServiceName}DataAgent, so all the forwarding calls above go through
			// the interface to that agent.
			this.WriteLine("        private I{0}Contract DataAccessInstance", ServiceName);
			this.WriteLine("        {");
			this.WriteLine("            get ");
			this.WriteLine("            { ");

			this.WriteLine("                // Check if the instance already exists");
			this.WriteLine("                if (_dataAccessInstance != null)");
			this.WriteLine("                {");
			this.WriteLine("                    // Return the instance");
			this.WriteLine("                    return _dataAccessInstance;");
			this.WriteLine("                }");
			this.WriteLine();

			this.WriteLine("                // Create the instance");
			this.WriteLine("                _dataAccessInstance = new {0}DataAgent();", ServiceName);
			this.WriteLine();

			this.WriteLine("                // Return the type");
			this.WriteLine("                return _dataAccessInstance;");

			this.WriteLine("            }");
			this.WriteLine("        }");
			this.WriteLine();

			this.WriteLine("        #endregion");

			#endregion

			// These close the class and namespace braces opened before the Declarations region.
			this.WriteLine("    }");
			this.WriteLine("}");
		}
	}
}
