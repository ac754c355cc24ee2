/*
 * Emits the source of an internal SQL Server command class that deletes one row through a stored
 * procedure, keyed by the table's primary key columns. The class and file names come from
 * PluralAlias. The output folder is built from BaseNamespace and ServiceName when Domain is set,
 * and otherwise falls back to the stored base value. ProduceCode walks the primary key columns
 * four times: for fields, for constructor parameter docs and the signature, for constructor
 * assignments, and for SQL parameters. Every pass names a column the same way, with ToCamelCase of
 * GetColumnAlias, so the generated fields, parameters and assignments match one another.
 */
using System;
using System.Linq;
using Cylarel.SmartCode.Templates;
using SmartCode.Model;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.DataAccess.SqlServer
{
	public class DeleteDAC : TableTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteDAC"/> class.
        /// </summary>
		public DeleteDAC()
		{
			// These inherited fields carry only the template's file flag and descriptive texts; no
			// table data is read here, so construction does not depend on Table being set.
			createFile = true;
			description = "Generates a C# class that represents an delete data access command.";
			name = "DeleteDAC class";
		}

		/// <summary>
		/// Gets the name of the output file.
		/// </summary>
		/// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			get
			{
				// Calculate the output file name
				return ClassName + ".cs";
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
				// For example, PluralAlias "Orders" gives the class name "OrdersDeleteDAC", and
				// OutputFileName turns it into "OrdersDeleteDAC.cs".
				return PluralAlias + "DeleteDAC";
			}
		}

		/// <summary>
		/// Gets or sets the output folder.
		/// </summary>
		/// <value>The output folder.</value>
		public override string OutputFolder
		{
			// When Domain is non-null, any value given to the setter is ignored; BaseNamespace
			// "App" and ServiceName "Sales" yield "App.Sales.DataAccess.SqlServer".
			get
			{
				// Check to see if the domain has been specified
				if (Domain != null)
				{
					// Return the calculated output folder
					return BaseNamespace + "." + ServiceName + ".DataAccess.SqlServer";
				}

				// Return the stored value
				return base.OutputFolder;
			}
			// The value is kept in the base so the getter can return it when Domain is null.
			set
			{
				// Store the value
				base.OutputFolder = value;
			}
		}

	    /// <summary>
	    /// Produces the code.
	    /// </summary>
        public override void ProduceCode() {
             WriteLine("using System;");
             WriteLine("using System.Data.SqlClient;");
             WriteLine();
             // The emitted namespace adds ".Commands"; the cref texts below repeat that same path
             // so the generated doc links resolve to this class.
             WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", BaseNamespace, ServiceName);
             WriteLine("{");
             WriteLine("    /// <summary>");
             WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", BaseNamespace, ServiceName, ClassName);
             WriteLine("    /// class is the data access command for deleting a ");
             WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, SingularAlias);
             WriteLine("    /// object from the data store.");
             WriteLine("    /// </summary>");
             WriteLine("    internal class {0}", ClassName);
             WriteLine("    {");
             WriteLine("        #region Declarations");
             WriteLine();
             WriteLine("        /// <summary>");
             WriteLine("        /// Stores the ConnectionString value.");
             WriteLine("        /// </summary>");
             WriteLine("        private String _connectionString;");
             WriteLine();
             WriteLine("        /// Stores the Request value.");
             // For each key column this writes one private field, typed by GetNetType and named
             // with an underscore before the camel-cased alias; a table with a composite key gets
             // one field per key column.
             foreach (Column item in Table.PrimaryKeyColumns())
             {
                            WriteLine("        private {0} _{1};", SmartCode.Templates.Utils.StringHelper.GetNetType(item), SmartCode.Templates.Utils.StringHelper.ToCamelCase(GetColumnAlias(item)));
             }
             WriteLine();
             WriteLine("        #endregion");
             WriteLine();
             WriteLine("        #region Constructors");
             WriteLine();
             WriteLine("        /// <summary>");
             WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
             WriteLine("        /// </summary>");
             WriteLine("        /// <param name=\"connectionString\">The connection string.</param>");
             // Each key adds ", Type name", so the leading comma joins onto the fixed
             // connectionString parameter; with two keys of types int and Guid the signature reads
             // "(String connectionString, int a, Guid b)", and with no keys the string stays
             // empty.
             string constructorParameters = string.Empty;
             foreach (Column item in Table.PrimaryKeyColumns())
             {
                            WriteLine("        /// <param name=\"{0}\">The {1}.</param>", StringHelper.ToCamelCase(GetColumnAlias(item)), GetColumnAlias(item));
                            constructorParameters += ", " + SmartCode.Templates.Utils.StringHelper.GetNetType(item) + " " + SmartCode.Templates.Utils.StringHelper.ToCamelCase(GetColumnAlias(item));
             }
             WriteLine("        public {0}(String connectionString{1})", ClassName, constructorParameters);
             WriteLine("        {");
             WriteLine("            _connectionString = connectionString;");
             // Assignment targets and sources must use the same naming as the field loop and the
             // parameter loop, or the generated constructor will not compile.
             foreach (Column item in Table.PrimaryKeyColumns())
             {
                            WriteLine("            _{0} = {0};", StringHelper.ToCamelCase(GetColumnAlias(item)));
             }
             WriteLine("        }");
             WriteLine();
             WriteLine("        #endregion");
             WriteLine();
             WriteLine("        #region Methods");
             WriteLine();
             WriteLine("        /// <summary>");
             WriteLine("        /// Executes the data access command.");
             WriteLine("        /// </summary>");
             WriteLine("        public void Execute()");
             WriteLine("        {");
             WriteLine("            using (SqlConnection connection = new SqlConnection(_connectionString))");
             WriteLine("            using (SqlCommand command = new SqlCommand())");
             WriteLine("            {");
             WriteLine("                try");
             WriteLine("                {");
             WriteLine("                    command.Connection = connection;");
             // The procedure name is built from PluralAlias, e.g. "dbo.spOrdersDelete"; this
             // template only names it, so a procedure of that name must exist in the dbo schema.
             WriteLine("                    command.CommandText = \"dbo.sp{0}Delete\";", PluralAlias);
             WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
             WriteLine();
             WriteLine("                    // Assign the parameters");
             // Each key column becomes an input parameter whose value is taken from the matching
             // private field, "_" plus the camel-cased alias.
             foreach (Column item in Table.PrimaryKeyColumns())
             {
                            CreateSqlParameter(item, false, System.Data.ParameterDirection.Input, string.Format("_{0}", StringHelper.ToCamelCase(GetColumnAlias(item))));
             }
             // The connection is opened only after all parameters are attached; the affected-row
             // count from ExecuteNonQuery is discarded, so deleting a missing row raises no error
             // in the generated code.
             WriteLine("                    connection.Open();");
             WriteLine("                    command.ExecuteNonQuery();");
             WriteLine("                }");
             // The finally block closes an open connection even when the command throws; the
             // surrounding using blocks then dispose the connection and the command.
             WriteLine("                finally");
             WriteLine("                {");
             WriteLine("                    if (connection.State == System.Data.ConnectionState.Open)");
             WriteLine("                    {");
             WriteLine("                        connection.Close();");
             WriteLine("                    }");
             WriteLine("                }");
             WriteLine("            }");
             WriteLine("        }");
             WriteLine();
             WriteLine("        #endregion");
             WriteLine("    }");
             WriteLine("}");
         }
     }
 }
