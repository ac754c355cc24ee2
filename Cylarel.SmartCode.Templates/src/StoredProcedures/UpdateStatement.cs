/*
 * Writes a T-SQL CREATE PROCEDURE script, named "dbo.sp" + PluralAlias + "Update", that updates
 * one row of the current table by its primary key. ProduceCode passes the columns through
 * IncludeColumn twice: once to declare a parameter for each column and once to feed a
 * StatementBuilder. In the StatementBuilder, key columns become filter conditions and the
 * remaining columns become assigned values. A table without a primary key yields only a single SQL
 * comment line instead of a procedure.
 */
using System;
using System.Collections.Generic;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;


namespace Cylarel.SmartCode.Templates.StoredProcedures
{
    public class UpdateStatement : TableTemplateBase
    {
		public UpdateStatement()
		{
			createFile = true;
			description = "Generates a stored procedure to update a row by its primary key";
			name = "Update Row By Primary Key";
		}

		#region Required Overrides for TableTemplateBase

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
		public override string OutputFolder
		{
			get
			{
				if (this.Domain != null)
				{
					return string.Format("{0}.Database\\Schema Objects\\Stored Procedures", BaseNamespace);
				}

				return base.OutputFolder;
			}
			set
			{
				base.OutputFolder = value;
			}
		}
        /// <summary>
        /// Gets the name of the output file.
        /// </summary>
        /// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			// The script file name adds ".proc.sql" to the procedure name, e.g.
			// "dbo.spOrdersUpdate.proc.sql" for PluralAlias "Orders".
			get { return this.StoredProcedureName + ".proc.sql"; }
		}

		#endregion

        /// <summary>
        /// Gets the name of the stored procedure.
        /// </summary>
        /// <value>The name of the stored procedure.</value>
		public string StoredProcedureName
		{
			get { return "dbo.sp" + PluralAlias + "Update"; }
		}

        /// <summary>
        /// Produce code that handles the update logic of a stored procedure.
        /// </summary>
		public override void ProduceCode()
		{
			IList<Column> primaryKeyList = this.Table.PrimaryKeyColumns();

			if (primaryKeyList.Count > 0)
			{

				WriteLine("CREATE PROCEDURE " + StoredProcedureName);

				string parameters = string.Empty;

				foreach (Column column in Table.Columns)
				{
					if (IncludeColumn(column))
					{
						// Write the variables
						parameters += "\t@" + GetColumnAlias(column) + " " + Common.GetFieldTypeAsTSQLType(column.OriginalSQLType, column.Length,
							column.Precision, column.Scale.ToString()) + "," + Environment.NewLine;
					}
				}

				// Each parameter line ends with a comma and a newline. The count passed,
				// Environment.NewLine.Length + 1, equals the length of that ending on the last
				// line.
				parameters = Common.Substring(parameters, Environment.NewLine.Length + 1);

				WriteLine("(");
				WriteLine(parameters);
				WriteLine(")");
				WriteLine("AS");
				WriteLine();
				WriteLine("\tSET NOCOUNT ON");
				WriteLine();

				// The target table is written bracketed under dbo; for example, table Orders
				// becomes [dbo].[Orders].
				StatementBuilder sb = new StatementBuilder(ProcedureTypes.Update, String.Format("[dbo].[{0}]", Table.Name));

				foreach (Column column in Table.Columns)
				{
					if (IncludeColumn(column))
					{
						// Non-key columns go to the assigned column and value lists, and key
						// columns go to the filter lists. Each bracketed column name is paired
						// with the @alias parameter declared above.
						if (!column.IsPrimaryKey)
						{
							sb.ColumnNames.Add(String.Format("[{0}]", column.Name));
							sb.ColumnValues.Add(String.Format("@{0}", GetColumnAlias(column)));
						}
						else
						{
							sb.FilterNames.Add(String.Format("[{0}]", column.Name));
							sb.FilterValues.Add(string.Format("@{0}", GetColumnAlias(column)));
						}
					}
				}

				WriteLine(sb.Build());
				WriteLine();

				WriteLine("GO");
				WriteLine();
			}
			else
			{
				WriteLine("-- Entity " + this.Table.Name + " does not have a primary key.");
			}
		}

		/// <summary>
		/// Primary keys are always included, even when they are identity columns, because they form
		/// the filter. Other identity columns, a String column aliased CreatedBy and a DateTime
		/// column aliased Created are left out. Every remaining column is included only when
		/// GetColumnDataAccessCanUpdate returns true.
		/// </summary>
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
			else if (item.NetDataType == "System.String" && GetColumnAlias(item) == "CreatedBy")
			{
				return false;
			}
			else if (item.NetDataType == "System.DateTime" && GetColumnAlias(item) == "Created")
			{
				return false;
			}

			return GetColumnDataAccessCanUpdate(item);
		}
    }
}
