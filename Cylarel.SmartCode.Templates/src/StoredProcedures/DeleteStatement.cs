using System;

using SmartCode.Model;

using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.StoredProcedures
{
	/// <summary>
	/// This template generates the delete statement for a table or view
	/// </summary>
	public class DeleteStatement : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DeleteStatement"/> class.
		/// </summary>
		public DeleteStatement()
		{
			this.createFile = true;
			this.description = "Generates a stored procedure to delete a row by its primary key";
			this.name = "Delete Row by Primary Key";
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
					return String.Format("{0}.Database\\Schema Objects\\Stored Procedures", this.BaseNamespace);
				}

				return base.OutputFolder;
			}

			set
			{
				base.OutputFolder = value;
			}
		}

		/// <summary>
		/// Gets the name of the output file, overriding the base method to use the ClassName property for the name.
		/// </summary>
		/// <value></value>
		/// <returns>The file name to which to write the template when a single template file output is specified.</returns>
		public override String OutputFileName
		{
			get
			{
				return this.StoredProcedureName + ".proc.sql";
			}
		}

		/// <summary>
		/// Gets the name of the stored procedure.
		/// </summary>
		/// <value>The name of the stored procedure.</value>
		private String StoredProcedureName
		{
			get
			{
				return "dbo.sp" + this.PluralAlias + "Delete";
			}
		}

		/// <summary>
		/// Gets the name of the script stored procedure.
		/// </summary>
		/// <value>The name of the script stored procedure.</value>
		private String ScriptStoredProcedureName
		{
			get
			{
				return "[dbo].[sp" + this.PluralAlias + "Delete]";
			}
		}

		/// <summary>
		/// Produces the code file.
		/// </summary>
		public override void ProduceCode()
		{
			if (Table.PrimaryKeyColumns().Count > 0)
			{
				WriteLine("CREATE PROCEDURE " + this.ScriptStoredProcedureName);
				WriteLine("(");

				String procedureLines = String.Empty;

				foreach (Column column in Table.PrimaryKeyColumns())
				{
					procedureLines += String.Format("\t{0},{1}", Common.GetSqlParameterLine(column), Environment.NewLine);
				}

				// Remove the last carriage return and comma from the procedure columns
				procedureLines = Common.Substring(procedureLines, Environment.NewLine.Length + 1);

				this.WriteLine(procedureLines);
				this.WriteLine(")");
				this.WriteLine("AS");
				this.WriteLine();

				StatementBuilder builder = new StatementBuilder(ProcedureTypes.Delete, String.Format("[dbo].[{0}]", GetTableName()));
				
				foreach (Column column in Table.PrimaryKeyColumns())
				{
					builder.FilterNames.Add(String.Format("[{0}]", column.Name));
					builder.FilterValues.Add("@" + GetColumnAlias(column));
				}

				WriteLine(builder.Build());
				this.WriteLine();
				this.WriteLine("\tRETURN 0;");
				this.WriteLine();
				this.WriteLine("GO");
				this.WriteLine();
			}
			else
			{
				throw new Exception("Entity " + this.Table.Name + " does not have a primary key.");
			}
		}

		/// <summary>
		/// Gets the name of the table as is appropriate.
		/// </summary>
		/// <returns></returns>
		private String GetTableName()
		{
			if (this.Table.Name.StartsWith("vew"))
			{
				return "tbl" + this.Table.Name.Substring(3);
			}
			else
			{
				return this.Table.Name;
			}
		}
	}
}
