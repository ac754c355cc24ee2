/*
 * Generates a T-SQL script that creates dbo.sp{PluralAlias}Insert for one table. ProduceCode makes
 * one pass over the columns and sorts each into parameter lines, INSERT column/value pairs, and,
 * for generated keys, extra DECLARE and SET lines plus a SELECT that copies key values into OUTPUT
 * parameters. The pieces are then written in a fixed order: parameter list, GUID SET, DECLARE,
 * INSERT, identity SET with its SELECT, and GO. IsOutputParameter makes every primary-key column
 * an OUTPUT parameter. IsInputParameter admits the remaining non-identity columns that
 * GetColumnDataAccessCanCreate allows.
 */
using System;

using SmartCode.Model;

using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.StoredProcedures
{
	/// <summary>
	/// The <see cref="InsertStatement"/>
	/// class is used to generate the SQL stored procedures for inserting one row in a table.
	/// </summary>
	/// <returns>SQL scripts</returns>
	public class InsertStatement : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="InsertStatement"/> class.
		/// </summary>
		public InsertStatement()
		{
			createFile = true;

			description = "Generates a stored procedure to insert one row in a table";
			name = "Insert One Row";
		}
		
		/// <summary>
		/// Gets or sets the output folder.
		/// </summary>
		/// <value>The output folder.</value>
		public override string OutputFolder
		{
			get
			{
				if (null != Domain)
				{
					// Scripts go into the database project's Stored Procedures folder, which is
					// named from BaseNamespace only, with no ServiceName.
					return string.Format(@"{0}.Database\Schema Objects\Stored Procedures", BaseNamespace);
				}
				else
				{
					return base.OutputFolder;
				}
			}
			set
			{
				base.OutputFolder = value;
			}
		}

		/// <summary>
		/// Gets or sets the Output File Name.
		/// </summary>
		/// <value>The Output File Name.</value>
		public override string OutputFileName
		{
			get
			{
				return StoredProcedureName + ".proc.sql";
			}
		}

		/// <summary>
		/// Gets the Stored Procedure Name.
		/// </summary>
		/// <value>The Stored Procedure Name.</value>
		public string StoredProcedureName
		{
			get
			{
				// A PluralAlias of "Orders" gives dbo.spOrdersInsert and the file
				// dbo.spOrdersInsert.proc.sql.
				return "dbo.sp" + PluralAlias + "Insert";
			}
		}

		/// <summary>
		/// Generates the SQL code to produce insert stored procedure
		/// </summary>
		public override void ProduceCode()
		{
			WriteLine("CREATE PROCEDURE " + StoredProcedureName);
			WriteLine("(");

			// Both builders target the same table. identityStatement is written only when an
			// identity column gives idStatement some text.
			StatementBuilder insertStatement = new StatementBuilder(ProcedureTypes.Insert, string.Format("[dbo].[{0}]", Table.Name));
			StatementBuilder identityStatement = new StatementBuilder(ProcedureTypes.Select, string.Format("[dbo].[{0}]", Table.Name));

			string setStatement = string.Empty;
			string declareStatement = string.Empty;
			string idStatement = string.Empty;
			string parameterStatement = string.Empty;

			// loop through the columns in the table and generate their code
			foreach (Column column in Table.Columns)
			{
				// An identity column is set from SCOPE_IDENTITY() after the INSERT, and declared as a
				// local variable unless it is already an OUTPUT parameter. Its name and variable
				// become the filter that selects the new row back.
				if (column.IsIdentity == true)
				{					
					if (!IsOutputParameter(column))
					{
						declareStatement += string.Format("\tDECLARE {0} {1}", Common.GetSqlParameterLine(column), Environment.NewLine);
					}

					idStatement += string.Format("\tSET @{0} = SCOPE_IDENTITY(){1}", GetColumnAlias(column), Environment.NewLine);

					identityStatement.FilterNames.Add(string.Format("[{0}]", column.Name));
					identityStatement.FilterValues.Add(string.Format("@{0}", GetColumnAlias(column)));
				}

				if (IsOutputParameter(column))
				{
					parameterStatement += "\t" + Common.GetSqlParameterLine(column) + " OUTPUT," + Environment.NewLine;

					// This adds a select item such as "@OrderId = [OrderId]", which copies the
					// stored key into the OUTPUT parameter. An empty value is added with it so
					// each name has an entry at the same index in ColumnValues.
					identityStatement.ColumnNames.Add(string.Format("@{0} = [{1}]", GetColumnAlias(column), column.Name));
					identityStatement.ColumnValues.Add(string.Empty);

					// A key that is not an identity is inserted explicitly: a GUID key gets its value
					// from newid() inside the procedure, any other key the value the caller passes.
					if ((column.IsPrimaryKey) && (!(column.IsIdentity)))
					{
						if (column.NetDataType == "System.Guid")
						{
							setStatement += string.Format("\tSET @{0} = newid()", GetColumnAlias(column));
						}

						insertStatement.ColumnNames.Add(string.Format("[{0}]", column.Name));
						insertStatement.ColumnValues.Add(string.Format("@{0}", GetColumnAlias(column)));
					}
				}
				else if (IsInputParameter(column))
				{
					insertStatement.ColumnNames.Add(string.Format("[{0}]", column.Name));
					insertStatement.ColumnValues.Add(string.Format("@{0}", GetColumnAlias(column)));
					
					parameterStatement += "\t" + Common.GetSqlParameterLine(column) + "," + Environment.NewLine;
				}
			}
						
			// The count passed equals the length of the comma and line break that end every
			// parameter line, 3 where NewLine is "\r\n".
			parameterStatement = Common.Substring(parameterStatement, Environment.NewLine.Length + 1);

			WriteLine(parameterStatement);
			WriteLine(")");
			WriteLine("AS");
			WriteLine();

			// The newid() assignment is written before the INSERT, because the INSERT reads the
			// variable.
			if (!(string.IsNullOrEmpty(setStatement)))
			{
				WriteLine(setStatement);
				WriteLine();					
			}

			if (!(string.IsNullOrEmpty(declareStatement)))
			{
				WriteLine(declareStatement);
				WriteLine();					
			}

			WriteLine(insertStatement.Build());
			WriteLine();

			// The SCOPE_IDENTITY() assignment must follow the INSERT, and the SELECT that fills
			// the OUTPUT parameters uses the variable it sets.
			if (!(string.IsNullOrEmpty(idStatement)))
			{
				WriteLine(idStatement);
				WriteLine();				
				WriteLine(identityStatement.Build());
			}

			WriteLine();
			// GO ends the batch, because CREATE PROCEDURE must be the only statement in its batch.
			WriteLine("GO ");
			WriteLine(); 
		}

		/// <summary>
		/// Returns whether the column is included in the parameter
		/// </summary>
		/// <returns>
		/// A boolean indicating whether to include the item in the result set
		/// </returns>
		public static bool IsInputParameter(Column item)
		{
			// Keys are left out because they are OUTPUT parameters, and identity values are
			// generated by the database.
			if (item.IsPrimaryKey || item.IsIdentity)
			{
				return false;
			}
			else
			{
				return GetColumnDataAccessCanCreate(item);
			}
		}

		/// <summary>
		/// Returns whether the column is an output parameter
		/// </summary>
		/// <returns>
		/// A boolean indicating whether to include the item in the result set
		/// </returns>
		public static bool IsOutputParameter(Column item)
		{
			// Every primary-key column is an OUTPUT parameter, so each column of a composite key
			// gets one.
			return item.IsPrimaryKey;
		}
	}
}
