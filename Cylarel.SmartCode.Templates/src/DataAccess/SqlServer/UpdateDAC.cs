using System;
using System.Data.SqlClient;

using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.DataAccess.SqlServer
{
	/// <summary>
	/// This template generates a data access command for updating a row in the database.
	/// </summary>
	public class UpdateDAC : TableTemplateBase
	{
		#region Properties

		/// <summary>
		/// Gets the name of the output file, overriding the base method to use the ClassName property for the name.
		/// </summary>
		/// <value></value>
		/// <returns>The file name to which to write the template when a single template file output is specified.</returns>
		public override String OutputFileName
		{
			get
			{
				return this.ClassName + ".cs";
			}
		}

		/// <summary>
		/// Gets the name of the class for the template.
		/// </summary>
		/// <value>The name of the class.</value>
		private String ClassName
		{
			get
			{
				return this.PluralAlias + "UpdateDAC";
			}
		}

		/// <summary>
		/// Gets or sets the relative output folder for this template.
		/// </summary>
		/// <value></value>
		/// <remarks>Warning:  Setting this value to an empty string will change the output directory based on the path of the template itself.</remarks>
		/// <returns>The relative path of the output folder for this template.</returns>
		public override String OutputFolder
		{
			get
			{
				if (null != this.Domain)
				{
					return String.Format("{0}.{1}.DataAccess.SqlServer", this.BaseNamespace, this.ServiceName);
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
		/// Initializes a new instance of the <see cref="UpdateDAC"/> class.
		/// </summary>
		public UpdateDAC()
		{
			this.createFile = true;
			this.description = "Generates a C# class that represents an update data access command.";
			this.name = "UpdateDAC class";
		}

		/// <summary>
		/// Produces the code file.
		/// </summary>
		public override void ProduceCode()
		{
			this.WriteLine("using System;");
			this.WriteLine("using System.Data.SqlClient;");
			this.WriteLine();

			this.WriteLine("namespace {0}.{1}.DataAccess.SqlServer.Commands", this.BaseNamespace, this.ServiceName);
			this.WriteLine("{");
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/>", this.BaseNamespace, this.ServiceName, this.ClassName);
			this.WriteLine("    /// class is the data access command for updating a");
			this.WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", this.BaseNamespace, this.ServiceName, this.SingularAlias);
			this.WriteLine("    /// object in the data store.");
			this.WriteLine("    /// </summary>");
			this.WriteLine("    internal class {0}", this.ClassName);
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
			this.WriteLine("        private {0}UpdateEntity _request;", this.SingularAlias);
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Constructors");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.DataAccess.SqlServer.Commands.{2}\"/> class.", this.BaseNamespace, this.ServiceName, this.ClassName);
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <param name=\"connectionString\">The connection string.</param>");
			this.WriteLine("        /// <param name=\"request\">The request.</param>");
			this.WriteLine("        public {0}(String connectionString, {1}UpdateEntity request)", this.ClassName, this.SingularAlias);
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
			this.WriteLine("                    command.CommandText = \"dbo.sp{0}Update\";", this.PluralAlias);
			this.WriteLine("                    command.CommandType = System.Data.CommandType.StoredProcedure;");
			this.WriteLine();
			this.WriteLine("                    // Assign the parameters");

			foreach (Column column in this.Table.Columns)
			{
				if (IncludeColumn(column))
				{
					this.CreateSqlParameter(column);
				}
			}

			this.WriteLine("                    connection.Open();");
			this.WriteLine();
			this.WriteLine("                    command.ExecuteNonQuery();");
			this.WriteLine("                }");
			this.WriteLine("                finally");
			this.WriteLine("                {");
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
		/// Determines whether to include the column in the procedure.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>
		/// 	<c>true</c> if the specified item should be included; otherwise, <c>false</c>.
		/// </returns>
		public static bool IncludeColumn(Column item)
		{
			if (item.IsPrimaryKey)
			{
				return true;
			}
			else if (item.IsIdentity)
			{
				return false;
			}
			else if (item.NetDataType == "System.DateTime" && GetColumnAlias(item) == "Created")
			{
				return false;
			}
			else if (item.NetDataType == "System.String" && GetColumnAlias(item) == "CreatedBy")
			{
				return false;
			}
			else
			{
				return GetColumnDataAccessCanUpdate(item);
			}
		}
	}
}
