/*
 * Emits the source of an internal data access command that runs a search stored procedure and
 * returns the matching rows as a BindingList of entities. Parameters come from the columns
 * DocumentSearchEntity's filter accepts, each followed by a BIT MatchEmpty parameter when the
 * column is not required. Four INT parameters for sorting and paging come last, so the parameters
 * match the members of the SearchEntity request. These extra parameters are built as Column
 * objects so CreateSqlParameter emits them like real columns. Each result row becomes a new entity
 * filled from columns that the search filter or DocumentEntity.IncludeColumn accepts.
 */
using System;
using System.Data.SqlClient;
using Cylarel.SmartCode.Templates.DataAccessContracts.Documents;
using SmartCode.Model;
namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
    public class SearchDAC : TableTemplateBase
    {
        public SearchDAC()
        {
            createFile = true;
            description = "Generates a C# class that represents an search data access command.";
            name = "SearchDAC class";
        }

        public override string OutputFileName
        {
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            // With PluralAlias "Documents", the class is "DocumentsSearchDAC" and the procedure is
            // "dbo.spDocumentsSearch".
            get { return PluralAlias + "SearchDAC"; }
        }

        public override string OutputFolder
        {
            get
            {
                // With a Domain set, the file goes beside InsertDAC's output in the SqlServer
                // Commands folder.
                if (this.Domain != null)
                {
                    return String.Format("{0}.{1}.DataAccess.SqlServer\\Commands", this.BaseNamespace, this.ServiceName);
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        public override void ProduceCode()
        {
            WriteLine("using System;");
            WriteLine("using System.ComponentModel;");
            WriteLine("using System.Data.SqlClient;");
            WriteLine();
            this.WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", this.BaseNamespace, this.ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            this.WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", this.BaseNamespace, this.ServiceName, this.ClassName);
            WriteLine("    /// class is the data access command for searching a");
            this.WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", this.BaseNamespace, this.ServiceName, this.SingularAlias);
            WriteLine("    /// object in the data store.");
            WriteLine("    /// </summary>");
            this.WriteLine("    internal class {0}", this.ClassName);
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
            // The request is the class DocumentSearchEntity emits, and the response holds entities
            // named from the singular alias, e.g. BindingList<DocumentEntity>.
            this.WriteLine("        private {0}SearchEntity _request;", this.SingularAlias);
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the Response value.");
            WriteLine("        /// </summary>");
            this.WriteLine("        private BindingList<{0}Entity> _response;", this.SingularAlias);
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Constructors");
            WriteLine();
            WriteLine("        /// <summary>");
            this.WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/> class.", this.BaseNamespace, this.ServiceName, this.ClassName);
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"connectionString\">The connection string.</param>");
            WriteLine("        /// <param name=\"request\">The request.</param>");
            this.WriteLine("        public {0}(String connectionString, {1}SearchEntity request)", this.ClassName, this.SingularAlias);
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
            this.WriteLine("                    command.CommandText = \"dbo.sp{0}Search\";", this.PluralAlias);
            WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
            WriteLine();
            WriteLine("                    // Assign the parameters");

            // Table.Domain takes the template's Domain before any parameter or column code is
            // emitted, and nothing in ProduceCode resets it afterwards.
            Table.Domain = Domain;
            foreach (Column column in Table.Columns)
            {
                if (IncludeColumn(column))
                {
					// The second argument is the negation of SearchItemIsRequired, the same value
					// DocumentSearchEntity passes to GetNetType for this column's field and
					// property.
					CreateSqlParameter(column, !ProjectTemplateBase.SearchItemIsRequired(column));
					// IsRequired, not SearchItemIsRequired, decides the MatchEmpty parameter,
					// matching the test DocumentSearchEntity uses for its MatchEmpty member.
					if (!column.IsRequired)
					{
						// A Column object is built for the flag so CreateSqlParameter can emit it
						// like a table column; for alias "Title" it is named "TitleMatchEmpty", a
						// required BIT mapped to System.Boolean.
						Column matchColumn = new Column(GetColumnAlias(column) + "MatchEmpty", Table);
						matchColumn.Name = GetColumnAlias(column) + "MatchEmpty";
						matchColumn.OriginalSQLType = "BIT";
						matchColumn.Length = 0;
						matchColumn.Precision = 0;
						matchColumn.Scale = 0;
						matchColumn.NetDataType = "System.Boolean";
						matchColumn.IsRequired = true;
						matchColumn.SqlType = SqlType.Bit;
						CreateSqlParameter(matchColumn);
					}
                }
            }
			
			// Sort and paging parameters are added once after the column parameters, in the order
			// SortBy, SortDirection, PageIndex, PageSize, each built as a required INT column
			// mapped to System.Int32.
			Column sortBy = new Column("SortBy", Table);
			sortBy.Name = "SortBy";
			sortBy.OriginalSQLType = "INT";
			sortBy.Length = 0;
			sortBy.Precision = 0;
			sortBy.Scale = 0;
			sortBy.NetDataType = "System.Int32";
			sortBy.IsRequired = true;
			sortBy.SqlType = SqlType.Int;
			CreateSqlParameter(sortBy);
			
			Column sortDirection = new Column("SortDirection", Table);
			sortDirection.Name = "SortDirection";
			sortDirection.OriginalSQLType = "INT";
			sortDirection.Length = 0;
			sortDirection.Precision = 0;
			sortDirection.Scale = 0;
			sortDirection.NetDataType = "System.Int32";
			sortDirection.IsRequired = true;
			sortDirection.SqlType = SqlType.Int;
			CreateSqlParameter(sortDirection);
			
			Column pageIndex = new Column("PageIndex", Table);
			pageIndex.Name = "PageIndex";
			pageIndex.OriginalSQLType = "INT";
			pageIndex.Length = 0;
			pageIndex.Precision = 0;
			pageIndex.Scale = 0;
			pageIndex.NetDataType = "System.Int32";
			pageIndex.IsRequired = true;
			pageIndex.SqlType = SqlType.Int;
			CreateSqlParameter(pageIndex);
			
			Column pageSize = new Column("PageSize", Table);
			pageSize.Name = "PageSize";
			pageSize.OriginalSQLType = "INT";
			pageSize.Length = 0;
			pageSize.Precision = 0;
			pageSize.Scale = 0;
			pageSize.NetDataType = "System.Int32";
			pageSize.IsRequired = true;
			pageSize.SqlType = SqlType.Int;
			CreateSqlParameter(pageSize);
				
            WriteLine("                    connection.Open();");
            WriteLine();
            WriteLine("                    using (SqlDataReader reader = command.ExecuteReader())");
            WriteLine("                    {");
            // The generated Execute creates a fresh list on each run, so Response holds only the
            // latest results and is an empty list, not null, when the procedure returns no rows.
            this.WriteLine("                        _response = new BindingList<{0}Entity>();", this.SingularAlias);
            WriteLine();
            WriteLine("                        while (reader.Read())");
            WriteLine("                        {");
            this.WriteLine("                            {0}Entity newItem = new {0}Entity();", this.SingularAlias);
            WriteLine();
            foreach (Column column in Table.Columns)
            {
                // The row reader accepts columns from either filter, so the entity gets values for
                // searchable columns and for columns DocumentEntity.IncludeColumn accepts; each
                // read targets the generated variable newItem.
                if (IncludeColumn(column) || DocumentEntity.IncludeColumn(column))
                {
                    ReadSqlColumn(column, "newItem");
                }
            }

            WriteLine();
            // Rows are added in the order the reader returns them, so any sorting comes from the
            // stored procedure.
            WriteLine("                            _response.Add(newItem);");
            WriteLine("                        }");
            WriteLine();
            WriteLine("                        reader.Close();");
            WriteLine("                    }");
            WriteLine("                }");
            WriteLine("                finally");
            WriteLine("                {");
            // The finally closes an open connection even if reading throws, before the using
            // blocks dispose it.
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
            // Response has only a getter; until Execute runs it is null, since the field starts
            // unset.
            this.WriteLine("        public BindingList<{0}Entity> Response", this.SingularAlias);
            WriteLine("        {");
            WriteLine("            get { return _response; }");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine("    }");
            WriteLine("}");
        }

        /// <summary>
        /// Delegating to DocumentSearchEntity.IncludeColumn makes the parameters here and the
        /// request entity's properties come from the same filter.
        /// </summary>
        public static bool IncludeColumn(Column item)
        {
			return DocumentSearchEntity.IncludeColumn(item);
        }
    }
}
