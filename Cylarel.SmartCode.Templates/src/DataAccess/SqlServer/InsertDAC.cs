/*
 * Generates, for one table, a C# internal command class that inserts a row through a stored
 * procedure and hands back the new primary key. ProduceCode first rejects tables without exactly
 * one key column. It then writes fields for the connection string, request and key-typed response,
 * a constructor that stores them, and an Execute method. Execute's parameters come from the
 * columns StoredProcedures.InsertStatement classifies as input or output, and it reads the key
 * back from its output parameter into Response, which the generated DataAgent Insert method
 * returns.
 */
using System;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccess.SqlServer
{
   public class InsertDAC : TableTemplateBase
   {
      public override string OutputFolder
      {
         get
         {
            // With a domain loaded, the file goes to the same folder as the data agent, although
            // the generated namespace adds .Commands; without one, the base folder is used.
            if (Domain != null)
               return String.Format("{0}.{1}.DataAccess.SqlServer", BaseNamespace, ServiceName);

            return base.OutputFolder;
         }
         set
         {
            base.OutputFolder = value;
         }
      }

      public InsertDAC()
      {
         createFile = true;
         description = "Generates a C# class that represents an insert data access command.";
         name = "InsertDAC class";
      }

      public override string OutputFileName
      {
         get
         {
            // E.g. PluralAlias "Orders" gives "OrdersInsertDAC.cs". The class name must match what
            // DataAgent constructs in its Insert methods.
            return this.ClassName + ".cs";
         }
      }

      private string ClassName
      {
         get
         {
            return PluralAlias + "InsertDAC";
         }
      }

      public override void ProduceCode()
      {
         // The check runs before any WriteLine, so a table with zero or several key columns
         // produces no text at all.
         if (Table.PrimaryKeyColumns().Count != 1)
         {
            throw new Exception("Template only supports one primary key per table");
         }

         Column primaryKey = Table.PrimaryKeyColumns()[0];

         WriteLine("using System;");
         WriteLine("using System.Data.SqlClient;");
         WriteLine();
         WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", BaseNamespace, ServiceName);
         WriteLine("{");
         WriteLine("    /// <summary>");
         WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", BaseNamespace, ServiceName, ClassName);
         WriteLine("    /// class is the data access command for inserting a");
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
         WriteLine("        private {0}InsertEntity _request;", SingularAlias);
         WriteLine();
         WriteLine("        /// <summary>");
         WriteLine("        /// Stores the Response value.");
         WriteLine("        /// </summary>");
         // The response has the key's .NET type and keeps that type's default value until Execute
         // succeeds.
         WriteLine("        private {0} _response;", primaryKey.NetDataType);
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
         WriteLine("        public {0}(String connectionString, {1}InsertEntity request)", ClassName, SingularAlias);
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
         // The procedure name is "dbo.sp" + PluralAlias + "Insert", e.g. dbo.spOrdersInsert. It
         // must exist in the database with parameters matching those emitted below.
         WriteLine("                    command.CommandText = \"dbo.sp{0}Insert\";", PluralAlias);
         WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
         WriteLine();
         WriteLine("                    // Assign the parameters");

         // Parameters follow the same InsertStatement classification used for the procedure, so
         // the command and the procedure agree. A column that is neither input nor output gets no
         // parameter.
         foreach (Column item in Table.Columns)
         {
            if (StoredProcedures.InsertStatement.IsInputParameter(item))
            {
               this.CreateSqlParameter(item);
            }
            else if (StoredProcedures.InsertStatement.IsOutputParameter(item))
            {
               this.CreateSqlParameter(item, System.Data.ParameterDirection.Output);
            }
         }

         // The connection is opened only after all parameters are attached, just before the
         // command runs.
         WriteLine("                    connection.Open();");
         WriteLine();
         WriteLine("                    command.ExecuteNonQuery();");
         WriteLine();
         // The key is read back through the parameter named with the key's column alias and cast
         // to its .NET type. This works only if the loop above emitted the key column as an output
         // parameter under that name.
         WriteLine("                    _response = ({0})command.Parameters[\"{1}\"].Value;", primaryKey.NetDataType, ProjectTemplateBase.GetColumnAlias(primaryKey));
         WriteLine("                }");
         WriteLine("                finally");
         WriteLine("                {");
         // The finally block closes the connection even when ExecuteNonQuery throws; the using
         // blocks then dispose both the connection and the command.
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
         WriteLine("        public {0} Response", primaryKey.NetDataType);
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
