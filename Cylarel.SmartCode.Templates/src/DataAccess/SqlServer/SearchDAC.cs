/*
 * Generates, for one table, a C# internal command class that runs the table's search stored
 * procedure and fills a BindingList of entities from the result rows. ProduceCode writes the
 * parameters in a fixed order: one per search column, an extra BIT "MatchEmpty" flag for each
 * search column whose IsRequired is false, then four INT parameters for sorting and paging. It
 * then writes a reader loop that maps each row into a new entity, reading every column found on
 * either the search entity or the document entity. IncludeColumn selects the search columns by
 * deferring to DataAccessContracts.DocumentSearchEntity.
 */
namespace Cylarel.SmartCode.Templates.DataAccess.SqlServer
{
	using System;
	using Cylarel.SmartCode.Templates;
	using Cylarel.SmartCode.Templates.Utils;
	using global::SmartCode.Model;
	
	public class SearchDAC : TableTemplateBase
	{
		public SearchDAC()
		{
			createFile = true;
			description = "Generates a C# class that represents an search data access command.";
			name = "SearchDAC class";
		}
		
		/// <summary>
		/// E.g. PluralAlias "Orders" gives "OrdersSearchDAC.cs", matching the class DataAgent
		/// builds in its Search methods.
		/// </summary>
		public override string OutputFileName
		{
			get { return ClassName + ".cs"; }
		}
		
		#region Properties

		private string ClassName
		{
			get { return PluralAlias + "SearchDAC"; }
		}

		public override string OutputFolder
		{
			get
			{
				// With a domain loaded, the file goes to the data agent's folder even though its
				// namespace adds .Commands. The setter's value matters only when Domain is null.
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
		
		public override void ProduceCode()
		{
			// Unlike InsertDAC, no primary key check is made here, so any table yields a search
			// command.
			WriteLine("using System;");
			WriteLine("using System.ComponentModel;");
			WriteLine("using System.Data.SqlClient;");
			WriteLine();
			WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is the data access command for searching a");
			WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, SingularAlias);
			WriteLine("    /// object in the data store.");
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
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the Request value.");
			WriteLine("        /// </summary>");
			WriteLine("        private {0}SearchEntity _request;", SingularAlias);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the Response value.");
			WriteLine("        /// </summary>");
			WriteLine("        private BindingList<{0}Entity> _response;", SingularAlias);
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			WriteLine("        #region Constructors");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"connectionString\">The connection string.</param>");
			WriteLine("        /// <param name=\"request\">The request.</param>");
			WriteLine("        public {0}(String connectionString, {1}SearchEntity request)", ClassName, SingularAlias);
			WriteLine("        {");
			WriteLine("            _connectionString = connectionString;");
			WriteLine("            _request = request;");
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
			// The procedure name is "dbo.sp" + PluralAlias + "Search". The procedure must declare
			// every parameter emitted below, including the MatchEmpty and paging ones.
			WriteLine("                    command.CommandText = \"dbo.sp{0}Search\";", PluralAlias);
			WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
			WriteLine();
			WriteLine("                    // Assign the parameters");
			// The table's Domain is set from the template's before any parameter code or synthetic
			// column is built from the table.
			Table.Domain = this.Domain;
			foreach (Column item in Table.Columns)
			{
				// The search parameters are exactly the columns DocumentSearchEntity includes, so
				// they line up with the properties of the SearchEntity request.
				if (IncludeColumn(item))
				{
					CreateSqlParameter(item, !SearchItemIsRequired(item));
					// A column whose IsRequired is false also gets a required BIT companion named
					// with its alias plus "MatchEmpty", e.g. alias Email gives EmailMatchEmpty.
					// The synthetic Column is filled in fully so that CreateSqlParameter sees a
					// complete BIT definition.
					if (!item.IsRequired)
					{
						Column matchEmptyParam = new Column(GetColumnAlias(item) + "MatchEmpty", Table);
						matchEmptyParam.Name = GetColumnAlias(item) + "MatchEmpty";
						matchEmptyParam.OriginalSQLType = "BIT";
						matchEmptyParam.Length = 0;
						matchEmptyParam.Precision = 0;
						matchEmptyParam.Scale = 0;
						matchEmptyParam.NetDataType = "System.Boolean";
						matchEmptyParam.IsRequired = true;
						matchEmptyParam.SqlType = SqlType.Bit;
						CreateSqlParameter(matchEmptyParam);
					}
				}
			}
			// Four fixed INT parameters follow the filters for every table: SortBy, SortDirection,
			// PageIndex and PageSize. Each is built as a required synthetic column, in the same
			// way as the MatchEmpty flags.
			Column sortByParam = new Column("SortBy", Table);
			sortByParam.Name = "SortBy";
			sortByParam.OriginalSQLType = "INT";
			sortByParam.Length = 0;
			sortByParam.Precision = 0;
			sortByParam.Scale = 0;
			sortByParam.NetDataType = "System.Int32";
			sortByParam.IsRequired = true;
			sortByParam.SqlType = SqlType.Int;
			CreateSqlParameter(sortByParam);
			Column sortDirectionParam = new Column("SortDirection", Table);
			sortDirectionParam.Name = "SortDirection";
			sortDirectionParam.OriginalSQLType = "INT";
			sortDirectionParam.Length = 0;
			sortDirectionParam.Precision = 0;
			sortDirectionParam.Scale = 0;
			sortDirectionParam.NetDataType = "System.Int32";
			sortDirectionParam.IsRequired = true;
			sortDirectionParam.SqlType = SqlType.Int;
			CreateSqlParameter(sortDirectionParam);
			Column pageIndexParam = new Column("PageIndex", Table);
			pageIndexParam.Name = "PageIndex";
			pageIndexParam.OriginalSQLType = "INT";
			pageIndexParam.Length = 0;
			pageIndexParam.Precision = 0;
			pageIndexParam.Scale = 0;
			pageIndexParam.NetDataType = "System.Int32";
			pageIndexParam.IsRequired = true;
			pageIndexParam.SqlType = SqlType.Int;
			CreateSqlParameter(pageIndexParam);
			Column pageSizeParam = new Column("PageSize", Table);
			pageSizeParam.Name = "PageSize";
			pageSizeParam.OriginalSQLType = "INT";
			pageSizeParam.Length = 0;
			pageSizeParam.Precision = 0;
			pageSizeParam.Scale = 0;
			pageSizeParam.NetDataType = "System.Int32";
			pageSizeParam.IsRequired = true;
			pageSizeParam.SqlType = SqlType.Int;
			CreateSqlParameter(pageSizeParam);
			WriteLine("                    connection.Open();");
			WriteLine();
			// _response is created only once the reader is open. It stays null if Execute fails
			// before that point or is never called, and a search with no matching rows gives an
			// empty list.
			WriteLine("                    using (SqlDataReader reader = command.ExecuteReader())");
			WriteLine("                    {");
			WriteLine("                        _response = new BindingList<{0}Entity>();", SingularAlias);
			WriteLine();
			WriteLine("                        while (reader.Read())");
			WriteLine("                        {");
			WriteLine("                            {0}Entity newItem = new {0}Entity();", SingularAlias);
			WriteLine();
			// Reading covers the search columns plus those DocumentEntity includes, so each row
			// fills the full entity and not only its filter fields. The "newItem" argument must
			// match the variable name written above.
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item) || DataAccessContracts.DocumentEntity.IncludeColumn(item))
				{
					ReadSqlColumn(item, "newItem");
				}
			}
			WriteLine();
			WriteLine("                            _response.Add(newItem);");
			WriteLine("                        }");
			WriteLine();
			WriteLine("                        reader.Close();");
			WriteLine("                    }");
			WriteLine("                }");
			WriteLine("                finally");
			WriteLine("                {");
			// The finally block closes the connection even when reading throws.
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
			WriteLine("        public BindingList<{0}Entity> Response", SingularAlias);
			WriteLine("        {");
			WriteLine("            get { return _response; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine("    }");
			WriteLine("}");
		}
		
		/// <summary>
		/// This is the single rule for which columns become search parameters and are read back. It
		/// delegates to DocumentSearchEntity.IncludeColumn so the command and the search entity
		/// stay aligned.
		/// </summary>
		public static bool IncludeColumn(Column item)
		{
			return DataAccessContracts.DocumentSearchEntity.IncludeColumn(item);
		}

	}
}
