using System;
using System.Data;
using Cylarel.SmartCode.Templates;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
namespace Cylarel.SmartCode.Templates.StoredProcedures
{
	/// <summary>
	/// Code template that generates a stored procedure to retrieve a row
	/// by its primary key.
	/// </summary>
	public class SelectStatement : TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the
		/// <see cref="SelectStatement"/> class.
		/// </summary>
		public SelectStatement()
			: base()
		{
			// Default values
			createFile = true;
			description = "Generates a stored procedure to retrieve a row by " + "its primary key";
			name = "Select row by Primary Key";
		}
		#endregion

		#region Overriden public properties

		/// <summary>
		/// Gets the output folder.
		/// </summary>
		/// <value>
		/// The output folder.
		/// </value>
		public override string OutputFolder
		{
			get
			{
				// Check if a domain exists
				if (this.Domain != null)
				{
					// Return the folder
					return string.Format(
						"{0}.Database\\Schema Objects\\Stored Procedures",
						BaseNamespace);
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
		/// <value>
		/// The name of the output file.
		/// </value>
		public override string OutputFileName
		{
			get
			{
				// Return the file name
				return StoredProcedureName + ".proc.sql";
			}
		}

		/// <summary>
		/// Gets the name of the stored procedure.
		/// </summary>
		/// <value>
		/// The name of the stored procedure.
		/// </value>
		public string StoredProcedureName
		{
			get
			{
				return "dbo.sp" + PluralAlias + "Select";
			}
		}

		#endregion

		#region Overriden protected methods

		/// <summary>
		/// Produces the code.
		/// </summary>
		public override void ProduceCode()
		{
			if (Table.PrimaryKeyColumns().Count > 0)
			{
				#region CREATE PROCEDURE

				WriteLine("CREATE PROCEDURE " + StoredProcedureName);
				WriteLine("(");

				string sqlParameters = string.Empty;

				// Check all columns
				foreach (Column column in Table.PrimaryKeyColumns())
				{
					// Skip if the column should be skipped
					if (false == IncludeColumn(column))
					{
						continue;
					}

					// Add the SQL parameter string
					sqlParameters +=
						string.Format(
							"\t{0}," + Environment.NewLine,
							Common.GetSqlParameterLine(column));
				}

				// Remove the trailing environment newline
				sqlParameters =
					Common.Substring(
						sqlParameters,
						Environment.NewLine.Length + 1);

				// Write the parameters
				WriteLine(sqlParameters);

				WriteLine(")");

				#endregion CREATE PROCEDURE

				#region AS

				WriteLine("AS");
				WriteLine(string.Empty);

				StatementBuilder statement = new StatementBuilder(
					ProcedureTypes.Select,
					string.Format("[dbo].[{0}]", Table.Name));

				// Check all columns
				foreach (Column column in Table.Columns)
				{
					// Skip if the column should be skipped
					if (false == IncludeColumn(column))
					{
						continue;
					}

					if (column.IsPrimaryKey)
					{
						statement.FilterNames.Add(string.Format("[{0}]", column.Name));
						statement.FilterValues.Add(
							string.Format("@{0}", GetColumnAlias(column)));
					}

					// Add the column name to the collection
					statement.ColumnNames.Add(string.Format("[{0}]", column.Name));

					// Check if the alias is different to the name
					if (column.Name != GetColumnAlias(column))
					{
						// Add the column name to the collection
						statement.ColumnValues.Add(GetColumnAlias(column));
					}
					else
					{
						// Add an empty value to the collection
						statement.ColumnValues.Add(string.Empty);
					}
				}

				WriteLine(statement.Build());
				WriteLine(string.Empty);
				WriteLine("GO");
				WriteLine(string.Empty);

				#endregion AS
			}
			else
			{
				WriteLine("-- Entity " + this.Table.Name + " does not have a primary key.");
			}
		}

		#endregion

		#region Public static methods

		/// <summary>
		/// Determines whether the specified column should be included.
		/// </summary>
		/// <param name="item">
		/// The item.
		/// </param>
		/// <returns>
		/// The <see cref="bool"/> value.
		/// </returns>
		public static bool IncludeColumn(Column item)
		{
			if (item.IsIdentity)
			{
				if (false == item.IsPrimaryKey)
				{
					return false;
				}
			}

			return GetColumnDataAccessCanRead(item);
		}

		#endregion
	}
}
