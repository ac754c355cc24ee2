/*
 * Emits the source text of a C# interface named "I" + ServiceName + "Contract" in the namespace
 * BaseNamespace.ServiceName.DataAccess. For each table of the connected domain it declares Insert,
 * Select, Search, Update and Delete signatures. OutputFileName and OutputFolder are built from the
 * same name pieces that ProduceCode writes, so the file lands in a folder that matches its
 * namespace. ProduceCode reads Domain.ConnectionInfo, so Domain must be set before it runs. The
 * class produced by the DataAccessHandler template implements this interface and repeats the same
 * method names and types for every table.
 */
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
	/// <summary>
	/// Generates C# code for the service data access contract.
	/// </summary>
	public class DataAccess : ProjectTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccess"/> class.
		/// </summary>
		public DataAccess()
		{
			this.createFile = true;
			this.description = "Generates a C# interface that represents the data access contract";
			this.name = "DataAccess contract interface";
			this.IsProjectTemplate = true;
			
		}
	
		#region Properties

		/// <summary>
		/// Gets the name of the output file.
		/// </summary>
		/// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			// The file name follows the interface name; for example, ServiceName "Orders" gives
			// "IOrdersContract.cs".
			get { return this.InterfaceName + ".cs"; }
		}

		/// <summary>
		/// Gets the name of the interface.
		/// </summary>
		/// <value>The name of the interface.</value>
		private string InterfaceName
		{
			get { return "I" + ServiceName + "Contract"; }
		}

		/// <summary>
		/// Gets or sets the output folder.
		/// </summary>
		/// <value>The output folder.</value>
		public override string OutputFolder
		{
			get
			{
				// While Domain is set, the folder is computed and any value stored through the
				// setter is ignored. The base value comes back only when there is no Domain.
				if (this.Domain != null)
				{
					return string.Format("{0}.{1}.DataAccess", BaseNamespace, ServiceName);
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
			this.WriteLine("using System.ComponentModel;");
			
			this.WriteLine();

			// Write the namespace
			this.WriteLine("namespace {0}.{1}.DataAccess", BaseNamespace, ServiceName);
			this.WriteLine("{");

			// Write the interface definition
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, InterfaceName);
			this.WriteLine("    /// interface is used to define how to access the data store for the {0} system.", ServiceName);
			this.WriteLine("    /// </summary>");
			this.WriteLine("    public partial interface {0}",
				InterfaceName);

			this.WriteLine("    {");

			// Iterate tables
			foreach (Table table in this.Domain.ConnectionInfo.Tables)
			{
				// Get the table information
				string tableSingularAlias = GetTableSingularAlias(table);
				// Every table must have exactly one primary key column. A table with none or
				// several throws and stops generation, after the lines for earlier tables have
				// already been written.
				if (table.PrimaryKeyColumns().Count != 1)
				{
					throw new System.Exception("Template only supports one primary key per table");
				}

				// This column's NetDataType becomes the return type of the Insert method, so the
				// generated Insert hands back the key of the new record.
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
				this.WriteLine("        {0} Insert{1}({1}InsertEntity request);", primaryKeyColumn.NetDataType, tableSingularAlias);
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Selects a {0} record.", tableSingularAlias);
				this.WriteLine("        /// </summary>");

				// Because of the check above, this loop writes exactly one param tag, named with
				// the camel-cased column alias so it matches the parameter built below.
				foreach (Column primaryColumn in table.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {0}.</param>",StringHelper.ToCamelCase(
						GetColumnAlias(primaryColumn)));
				}

				this.WriteLine("        /// <returns>");
				this.WriteLine("        /// A ");
				this.WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, tableSingularAlias);
				this.WriteLine("        /// object.");
				this.WriteLine("        /// </returns>");

				// parameters holds the declaration list shared by the Select and Delete
				// signatures. For example, a key of type System.Int32 whose alias camel-cases to
				// "id" yields "System.Int32 id", which gives "FooEntity SelectFoo(System.Int32
				// id);".
				string parameters = "";
				

				for(int i = 0; i < table.PrimaryKeyColumns().Count; i++)
				{
					if (i > 1)
					{
						parameters += ", ";
					}

					parameters += table.PrimaryKeyColumns()[i].NetDataType + " " + StringHelper.ToCamelCase(GetColumnAlias(table.PrimaryKeyColumns()[i]));
				}

				this.WriteLine(
					string.Format("        {0}Entity Select{0}(" + parameters + ");",
					tableSingularAlias));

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
				// The element type uses the singular alias while the method name uses the plural
				// alias, e.g. SearchCustomers returning BindingList<CustomerEntity>. BindingList
				// is why System.ComponentModel is written as the only using line.
				this.WriteLine("        BindingList<{0}Entity> Search{1}({0}SearchEntity request);", tableSingularAlias, GetTablePluralAlias(table));
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Updates a {0} record.", tableSingularAlias);
				this.WriteLine("        /// </summary>");
				this.WriteLine("        /// <param name=\"request\">The request.</param>");
				this.WriteLine("        void Update{0}({0}UpdateEntity request);", tableSingularAlias);
				this.WriteLine();

				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Deletes a {0}.", tableSingularAlias);
				this.WriteLine("        /// </summary>");

				foreach (Column primaryColumn in table.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {0}.</param>",StringHelper.ToCamelCase(
						GetColumnAlias(primaryColumn)));
				}

				// Delete reuses the parameters string built for Select, so both generated methods
				// take the same key argument.
				this.WriteLine(string.Format("        void Delete{0}(" + parameters + ");",
					tableSingularAlias));
				this.WriteLine();

				this.WriteLine("        #endregion");
				this.WriteLine();
			}

			// These close the interface and namespace braces opened before the table loop.
			this.WriteLine("    }");
			this.WriteLine("}");
		}
	}
}
