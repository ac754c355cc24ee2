/*
 * Generates the source of an internal SQL Server command class that loads one entity row by its
 * primary key through a stored procedure. The produced class stores a connection string and one
 * field per primary key column, and receives them all through its constructor. Its Execute method
 * calls dbo.sp{PluralAlias}Select, maps the first returned row onto a new entity, and exposes that
 * entity through Response. ProduceCode emits this text from top to bottom. It walks the table's
 * primary key columns several times, for fields, constructor parameters, assignments and SQL
 * parameters, and walks its included columns once to read the row.
 */
using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
    /// <summary>
    /// Override to create a class
    ///	</summary>
    public class SelectDAC : TableTemplateBase
    {
        public SelectDAC()
        {
            createFile = true;
            description = "Generates a C# class that represents an select data access command.";
            name = "SelectDAC class";
        }

        public override string OutputFileName
        {
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            get { return PluralAlias + "SelectDAC"; }
        }

        /// <summary>
        /// With a Domain set, the command goes under the DataAccess.SqlServer\Commands folder of
        /// the service; the setter's value is used only when Domain is null.
        /// </summary>
        public override string OutputFolder
        {
            get
            {
                if (base.Domain != null)
                {
                    return string.Format(@"{0}.{1}.DataAccess.SqlServer\Commands", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }

            set { base.OutputFolder = value; }
        }

        /// <summary>
        /// Performs custom template processing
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

            // Each key column becomes a private field named by an underscore plus the camel-cased
            // column alias. The constructor body and the SQL parameter code below refer to these
            // same names, so the naming must stay identical in every loop.
            foreach (Column column in Table.PrimaryKeyColumns())
            {
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Stores the {0} value.", GetColumnAlias(column));
                WriteLine("        /// </summary>");
                WriteLine("        private {0} _{1};", column.NetDataType, GetColumnAlias(column).ToCamelCase());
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
            
            // parameterList is built in the same key column order as the fields, and each column
            // adds a leading comma. For two key columns it becomes ", T1 a, T2 b", which is
            // appended after connectionString in the constructor signature; with no key columns
            // the constructor takes only the connection string.
            string parameterList = String.Empty;
            foreach (Column column in Table.PrimaryKeyColumns())
            {
                WriteLine("        /// <param name=\"{0}\">The {1}.</param>", GetColumnAlias(column).ToCamelCase(),
                          GetColumnAlias(column));

                parameterList += ", " + column.NetDataType + " " + GetColumnAlias(column).ToCamelCase();
            }

            WriteLine("        public {0}(String connectionString{1})", ClassName, parameterList);
            WriteLine("        {");
            WriteLine("            _connectionString = connectionString;");

            // Copies every constructor argument into its field; the parameter and field differ
            // only by the underscore, so this loop must use the same alias transform as the two
            // above.
            foreach (Column column in Table.PrimaryKeyColumns())
            {
                WriteLine("            _{0} = {0};", GetColumnAlias(column).ToCamelCase());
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
            WriteLine("                    command.CommandText = \"dbo.sp{0}Select\";", PluralAlias);
            WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
            WriteLine();
            WriteLine("                    // Assign the parameters");
            // Passes each key field's name to CreateSqlParameter as an input parameter, so the
            // stored procedure receives the values given to the constructor.
            foreach (Column column in Table.PrimaryKeyColumns())
            {
                CreateSqlParameter(column, false, System.Data.ParameterDirection.Input, 
                                   String.Format("_{0}", GetColumnAlias(column).ToCamelCase()));
            }

            WriteLine("                    connection.Open();");
            WriteLine();
            // SingleRow reads at most one row; if the procedure returns none, reader.Read() is
            // false and _response is never assigned, so Response yields no entity.
            WriteLine("                    using (SqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.SingleRow))");
            WriteLine("                    {");
            WriteLine("                        if (reader.Read())");
            WriteLine("                        {");
            WriteLine("                            _response = new {0}Entity();", SingularAlias);
            WriteLine();

            // Only columns accepted by IncludeColumn are mapped onto the new entity, with
            // "_response" passed to ReadSqlColumn as the target.
            foreach (Column column in Table.Columns)
            {
                if (IncludeColumn(column))
                {
                    ReadSqlColumn(column, "_response");
                }
            }

            WriteLine("                        }");
            WriteLine();
            WriteLine("                        reader.Close();");
            WriteLine("                    }");
            WriteLine("                }");
            // The generated finally block closes the connection only when it is still open, and it
            // runs whether or not the query or the reading threw.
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
            // Response is generated with a getter only, so the entity can be set only by Execute
            // inside the generated class.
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
            // Uses the column filter of DocumentEntity.IncludeColumn, so the columns read here are
            // chosen by the same rule as that template.
            return Cylarel.SmartCode.Templates.DataAccessContracts.Documents.DocumentEntity.IncludeColumn(item);
        }
    }
}
