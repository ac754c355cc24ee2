/*
 * Generates the C# source for an internal command class that updates one table row through a
 * stored procedure whose name comes from the table's plural alias. ProduceCode writes the class
 * text line by line. For each table column it asks IncludeColumn whether that column becomes a
 * parameter, and hands emission of each included column to CreateSqlParameter. OutputFileName and
 * the generated class declaration both use ClassName, so the file name always matches the class.
 * When a Domain is set, OutputFolder builds a folder path from BaseNamespace and ServiceName, and
 * the emitted namespace follows the same pattern.
 */
using System;
using System.Data;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
	/// <summary>
	/// The <see cref="Cylarel.SmartCode.Templates.DataAccessContracts.UpdateDAC"/>
	/// class is the code template for the update DAC class libary
	/// </summary>
	public class UpdateDAC : TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the Cylarel.SmartCode.Templates.DataAccessContracts.UpdateDAC class.
		/// </summary>
		public UpdateDAC()
		{
			createFile = true;
			description = "Generates a C# class that represents an update data access command.";
			name = "UpdateDAC class";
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
				// The file name is the class name plus ".cs". For example, a plural alias
				// "Customers" gives "CustomersUpdateDAC.cs", the same name the class declaration
				// below emits.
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
				// The file name, the class declaration, the constructor name and the doc crefs all
				// read this property, so changing the suffix here changes them together.
				return PluralAlias + "UpdateDAC";
			}
		}

		/// <summary>
		/// Gets or sets the output folder for the generated code.
		/// </summary>
		public override String OutputFolder
		{
			get
			{
				// With a Domain, BaseNamespace "Base" and ServiceName "Orders" give the folder
				// "Base.Orders.DataAccess.SqlServer\Commands". Without a Domain, the base folder
				// is used.
				if (this.Domain != null)
				{
					return String.Format("{0}.{1}.DataAccess.SqlServer\\Commands", BaseNamespace, ServiceName);
				}

				return base.OutputFolder;
			}
			set
			{
				// The setter stores through to the base, but the getter ignores that stored value
				// whenever Domain is set.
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
			this.WriteLine("using System;");
			this.WriteLine("using System.Data.SqlClient;");
			this.WriteLine();
			// This namespace mirrors the folder path from OutputFolder, with dots in place of the
			// backslash.
			this.WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", BaseNamespace, ServiceName);
			this.WriteLine("{");
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			this.WriteLine("    /// class is the data access command for updating a");
			this.WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, SingularAlias);
			this.WriteLine("    /// object in the data store.");
			this.WriteLine("    /// </summary>");
			this.WriteLine("    internal class {0}", ClassName);
			this.WriteLine("    {");
			this.WriteLine("        #region Declarations");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the ConnectionString value.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        private String _connectionString;");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the Request value.");
			this.WriteLine("        /// </summary>");
			// The request type is named from the singular alias, while the class name uses the
			// plural alias.
			this.WriteLine("        private {0}UpdateEntity _request;", SingularAlias);
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Constructors");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <param name=\"connectionString\">The connection string.</param>");
			this.WriteLine("        /// <param name=\"request\">The request.</param>");
			this.WriteLine("        public {0}(String connectionString, {1}UpdateEntity request)", ClassName, SingularAlias);
			this.WriteLine("        {");
			this.WriteLine("            _connectionString = connectionString;");
			this.WriteLine("            _request = request;");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Methods");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Executes the data access command.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        public void Execute()");
			this.WriteLine("        {");
			this.WriteLine("            using (SqlConnection connection = new SqlConnection(_connectionString))");
			this.WriteLine("            using (SqlCommand command = new SqlCommand())");
			this.WriteLine("            {");
			this.WriteLine("                try");
			this.WriteLine("                {");
			this.WriteLine("                    command.Connection = connection;");
			// The stored procedure name is built from the plural alias, so "Customers" gives
			// "dbo.spCustomersUpdate". That procedure must exist in the target database.
			this.WriteLine("                    command.CommandText = \"dbo.sp{0}Update\";", PluralAlias);
			this.WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
			this.WriteLine();
			this.WriteLine("                    // Assign the parameters");
			// Parameter lines are written inside the generated try block, before the connection is
			// opened, in the order of Table.Columns.
			foreach (Column column in Table.Columns)
			{
				if (IncludeColumn(column))
				{
					CreateSqlParameter(column);
				}
			}
			this.WriteLine("                    connection.Open();");
			this.WriteLine();
			this.WriteLine("                    command.ExecuteNonQuery();");
			this.WriteLine("                }");
			this.WriteLine("                finally");
			this.WriteLine("                {");
			// The generated finally closes the connection only if Open succeeded. If parameter
			// setup throws first, the connection is never opened, and the using blocks still
			// dispose both objects.
			this.WriteLine("                    if (connection.State == System.Data.ConnectionState.Open)");
			this.WriteLine("                    {");
			this.WriteLine("                        connection.Close();");
			this.WriteLine("                    }");
			this.WriteLine("                }");
			this.WriteLine("            }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine("    }");
			this.WriteLine("}");
		}

		/// <summary>
		/// Determines whether to include the <see cref="SmartCode.Model.Column"/> 
		/// in the generated code
		/// </summary>
		/// <param name="item">The <see cref="SmartCode.Model.Column"/> to test.</param>
		/// <returns>
		/// <c>true</c> if the <see cref="SmartCode.Model.Column"/> is included; otherwise, <c>false</c>.
		/// </returns>
		public static Boolean IncludeColumn(Column item)
		{
			// The order of these checks matters: a primary key is included even when it is also an
			// identity column. Only identity columns that are not keys are excluded.
			if (item.IsPrimaryKey)
			{
				return true;
			}

			if (item.IsIdentity)
			{
				return false;
			}

			String columnAlias = GetColumnAlias(item);

			// A creation audit column is skipped only when both the type and the alias match. For
			// example, alias "Created" of type DateTime is skipped, while a string column aliased
			// "Created" falls through to the final check.
			if (item.NetDataType == "System.DateTime" && columnAlias == "Created")
			{
				return false;
			}

			if (item.NetDataType == "System.String" && columnAlias == "CreatedBy")
			{
				return false;
			}

			// Every column not settled above is decided by GetColumnDataAccessCanUpdate.
			return GetColumnDataAccessCanUpdate(item);
		}
		#endregion
	}
}
