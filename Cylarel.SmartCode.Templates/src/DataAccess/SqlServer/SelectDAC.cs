/*
 * SelectDAC generates C# source for an internal command class that loads one entity through a
 * stored procedure, using the table's primary key columns as the lookup key. ProduceCode writes
 * the source text line by line. The generated class keeps a connection string and one field per
 * key column, and its constructor sets them. Its Execute method passes those fields as input
 * parameters, reads at most one row, and copies the included columns into a new entity that
 * Response exposes. The output file name and the generated class name both come from PluralAlias.
 */
using System;
using SmartCode.Model;
using Cylarel.SmartCode.Templates.DataAccessContracts;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.DataAccess.SqlServer
{
	/// <summary>
	/// <para typeparam="name"/><para>SelectDAC class</para></para>
	/// <para typeparam="description"/><para>Generates a C# class
	/// that represents an select data access command.</para></para>
	/// </summary>
	public class SelectDAC : TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectDAC"/> class.
		/// </summary>
		public SelectDAC()
		{
			this.createFile = true;
			this.description = "Generates a C# class that represents an select data access command.";
			this.name = "SelectDAC class";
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
				// For example, a PluralAlias of "Orders" gives "OrdersSelectDAC.cs".
				return ClassName + ".cs";
			}
		}

		/// <summary>
		/// This name is used for the file name, the XML doc references and the class and
		/// constructor declarations, so they always agree.
		/// </summary>
		private string ClassName
		{
			get
			{
				return PluralAlias + "SelectDAC";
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
				// With a Domain set, BaseNamespace "Acme" and ServiceName "Sales" give the folder
				// "Acme.Sales.DataAccess.SqlServer". With no Domain, the base folder is used.
				if (Domain != null)
				{
					return string.Format("{0}.{1}.DataAccess.SqlServer", BaseNamespace, ServiceName);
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
		/// Produces the output.
		/// </summary>
		public override void ProduceCode()
		{
			WriteLine("using System;");
			WriteLine("using System.Data.SqlClient;");
			WriteLine();
			WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is the data access command for selecting a");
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

			// Each key column becomes a field named with an underscore plus its camel-cased alias.
			// The constructor, assignments and parameter values below build the same name, so all
			// these loops must stay in step or the generated code will not compile.
			foreach (Column item in Table.PrimaryKeyColumns())
			{
				WriteLine();
				WriteLine("        /// <summary>");
				WriteLine("        /// Stores the {0} value.", GetColumnAlias(item));
				WriteLine("        /// </summary>");
				WriteLine("        private {0} _{1};", item.NetDataType, StringHelper.ToCamelCase(GetColumnAlias(item)));
			}

			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the Response value.");
			WriteLine("        /// </summary>");
			WriteLine("        private {0}Entity _response;", SingularAlias);

			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			WriteLine("        #region Constructors");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"connectionString\">The connection string.</param>");

			// Every parameter is added with a leading ", ", so it can follow connectionString
			// directly. For example, one Int32 key aliased OrderId gives "String connectionString,
			// Int32 orderId". With no key columns the string stays empty, and the constructor
			// takes only the connection string.
			string parametersString = string.Empty;
			foreach (Column item in Table.PrimaryKeyColumns())
			{
				WriteLine("        /// <param name=\"{0}\">The {1}.</param>", StringHelper.ToCamelCase(GetColumnAlias(item)), GetColumnAlias(item));

				parametersString = parametersString + ", " + item.NetDataType + " " + StringHelper.ToCamelCase(GetColumnAlias(item));
			}

			WriteLine("        public {0}(String connectionString{1})", ClassName, parametersString);
			WriteLine("        {");
			WriteLine("            _connectionString = connectionString;");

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
			// The procedure name is built as dbo.sp + PluralAlias + Select, so "Orders" calls
			// "dbo.spOrdersSelect".
			WriteLine("                    command.CommandText = \"dbo.sp{0}Select\";", PluralAlias);
			WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
			WriteLine();
			WriteLine("                    // Assign the parameters");

			foreach (Column item in Table.PrimaryKeyColumns())
			{
				// Each key column is passed as an input parameter whose value is its matching
				// private field, for example "_orderId".
				CreateSqlParameter(item, false, System.Data.ParameterDirection.Input,
					string.Format("_{0}", StringHelper.ToCamelCase(GetColumnAlias(item))));
			}

			// The connection opens only after the command and all its parameters are set up.
			WriteLine("                    connection.Open();");
			WriteLine();
			// SingleRow asks the provider for at most one row. If no row comes back, _response is
			// never created and Response returns null.
			WriteLine("                    using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleRow))");
			WriteLine("                    {");
			WriteLine("                        if (reader.Read())");
			WriteLine("                        {");
			WriteLine("                            _response = new {0}Entity();", SingularAlias);
			WriteLine();

			// All table columns are copied into the entity, not just the key columns, but only
			// those that pass IncludeColumn.
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item))
				{
					ReadSqlColumn(item, "_response");
				}
			}

			WriteLine("                        }");
			WriteLine();
			WriteLine("                        reader.Close();");
			WriteLine("                    }");
			WriteLine("                }");
			// The generated finally block closes the connection even when the command throws. The
			// exception itself still reaches the caller.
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
			WriteLine();
			WriteLine("        #region Properties");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the response.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The response.</value>");
			WriteLine("        public {0}Entity Response", SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _response; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine("    }");
			WriteLine("}");
		}

		/// <summary>
		/// Includes the column.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		public static bool IncludeColumn(Column item)
		{
			// The column filter comes from DocumentEntity and is not defined here, so changing
			// DocumentEntity.IncludeColumn changes which columns the generated Execute reads.
			return DocumentEntity.IncludeColumn(item);
		}

		#endregion
	}
}
