/*
 * Emits the source of an internal data access command that inserts one row through a stored
 * procedure and returns the new primary key. ProduceCode first insists on exactly one primary key
 * column. It then writes a class holding a connection string, an InsertEntity request and a
 * response typed like that key. The generated Execute adds an input parameter for each column
 * InsertStatement.IsInputParameter accepts, which is the filter DocumentInsertEntity uses for its
 * properties, and an output parameter for each column IsOutputParameter accepts. After the
 * procedure runs, Execute reads the key back from its output parameter into Response.
 */
using System;
using Cylarel.SmartCode.Templates.StoredProcedures;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
    public class InsertDAC : TableTemplateBase
    {
        public InsertDAC()
        {
            createFile = true;
            description = "Generates a C# class that represents an insert data access command.";
            name = "InsertDAC class";
        }

        public override string OutputFileName
        {
            // With PluralAlias "Documents", the class is "DocumentsInsertDAC" in
            // "DocumentsInsertDAC.cs".
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            // The class name uses PluralAlias while the request type below uses SingularAlias, so
            // a table aliased "Document"/"Documents" yields DocumentsInsertDAC taking a
            // DocumentInsertEntity.
            get { return PluralAlias + "InsertDAC"; }
        }

        public override string OutputFolder
        {
            get
            {
                // With a Domain set, the file goes to the Commands folder of the SqlServer data
                // access project, matching the namespace written in ProduceCode.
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
            // The check runs before anything is written, so a table with no key or a composite key
            // throws and produces no partial class. The single key decides the response type and
            // the output parameter read back in Execute.
            if (Table.PrimaryKeyColumns().Count != 1)
            {
                throw new Exception("Template only supports one primary key per table");
            }
            Column primaryKey = Table.PrimaryKeyColumns()[0];
            
            WriteLine("using System;");
            WriteLine("using System.Data.SqlClient;");
            WriteLine();
            this.WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            this.WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is the data access command for inserting a");
            this.WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, this.SingularAlias);
            WriteLine("    /// object in the data store.");
            WriteLine("    /// </summary>");
            this.WriteLine("    internal class {0}", ClassName);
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
            this.WriteLine("        private {0}InsertEntity _request;", this.SingularAlias);
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the Response value.");
            WriteLine("        /// </summary>");
            // The response has the key column's NetDataType, and the cast emitted after
            // ExecuteNonQuery uses the same type.
            this.WriteLine("        private {0} _response;", primaryKey.NetDataType);
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Constructors");
            WriteLine();
            WriteLine("        /// <summary>");
            this.WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"connectionString\">The connection string.</param>");
            WriteLine("        /// <param name=\"request\">The request.</param>");
            // The request type is the class DocumentInsertEntity emits for this table, so its
            // properties are the columns bound as input parameters in Execute.
            this.WriteLine("        public {0}(String connectionString, {1}InsertEntity request)", ClassName, this.SingularAlias);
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
            // The generated using blocks dispose the connection and command even if the command
            // throws; the finally below also closes an open connection before disposal.
            WriteLine("            using (SqlConnection connection = new SqlConnection(_connectionString))");
            WriteLine("            using (SqlCommand command = new SqlCommand())");
            WriteLine("            {");
            WriteLine("                try");
            WriteLine("                {");
            WriteLine("                    command.Connection = connection;");
            // The stored procedure name follows PluralAlias, e.g. "Documents" gives
            // "dbo.spDocumentsInsert", which the target database must define.
            this.WriteLine("                    command.CommandText = \"dbo.sp{0}Insert\";", this.PluralAlias);
            WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
            WriteLine();
            WriteLine("                    // Assign the parameters");

            foreach( Column column in Table.Columns )
            {
                // Input is tested first, so a column both tests accept becomes an input parameter;
                // a column neither accepts gets no parameter at all.
                if (InsertStatement.IsInputParameter(column))
                {
                    CreateSqlParameter(column);
                }
                else if (InsertStatement.IsOutputParameter(column))
                {
                    CreateSqlParameter(column, System.Data.ParameterDirection.Output);
                }
            }
            // The connection opens only after every parameter is added, and stays open just for
            // ExecuteNonQuery.
            WriteLine("                    connection.Open();");
            WriteLine();
            WriteLine("                    command.ExecuteNonQuery();");
            WriteLine();
            // The value is looked up by the key's alias, so it is found only when the loop above
            // emitted the key as an output parameter under that name; the cast then converts it to
            // the key type.
            this.WriteLine("                    _response = ({0})command.Parameters[\"{1}\"].Value;", primaryKey.NetDataType, ProjectTemplateBase.GetColumnAlias(primaryKey));
            WriteLine("                }");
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
            // Response exposes only a getter, so callers read the new key after Execute; before
            // Execute runs, it holds the default value of the key type.
            this.WriteLine("        public {0} Response", primaryKey.NetDataType);
            WriteLine("        {");
            WriteLine("            get { return _response; }");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine("    }");
            WriteLine("}");
        }
    }
}
