/*
 * Generates a T-SQL stored procedure that searches one table by optional criteria, with sorting
 * and paging. The procedure is written as a .proc.sql file into the database project's Stored
 * Procedures folder. ProduceCode makes four passes over Table.Columns: it collects parameter and
 * column text, fills a StatementBuilder for the SELECT, writes one WHERE block per searchable
 * column, and then writes one ORDER BY block per searchable column. The generated procedure
 * assembles dynamic SQL in @select, @where and @orderBy, optionally wraps it for paging, and runs
 * it with sp_executesql. IncludeColumn in this class decides which columns become search
 * parameters, while SelectStatement.IncludeColumn decides which columns are returned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SmartCode.Template;
using SmartCode.Model;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.StoredProcedures
{
   public class SearchStatement : TableTemplateBase
   {
      public override string OutputFolder
      {
         get
         {
            if (Domain != null)
               return String.Format("{0}.Database\\Schema Objects\\Stored Procedures", BaseNamespace);

            return base.OutputFolder;
         }
         set
         {
            base.OutputFolder = value;
         }
      }

      public override string OutputFileName
      {
         get
         {
            return this.StoredProcedureName + ".proc.sql";
         }
      }

      /// <summary>
      /// For PluralAlias "Customers" this gives "dbo.spCustomersSearch", written to
      /// "dbo.spCustomersSearch.proc.sql".
      /// </summary>
      public string StoredProcedureName
      {
         get
         {
            return "dbo.sp" + this.PluralAlias + "Search";
         }
      }

      public SearchStatement()
      {
         createFile = true;
         description = "Generates a stored procedure to retrieve rows by a set of search criteria";
         name = "Select row by search criteria";
      }

      public override void ProduceCode()
      {
         // searchParameters is the procedure's own parameter list. parametersVariable becomes the
         // declaration string sp_executesql needs. selectColumns defines the paging table's
         // columns, and returnColumns is the ", @A, @B" argument list passed after @parameters.
         StringBuilder searchParameters = new StringBuilder();
         StringBuilder parametersVariable = new StringBuilder();
         StringBuilder selectColumns = new StringBuilder();
         StringBuilder returnColumns = new StringBuilder();

         foreach (Column column in Table.Columns)
         {
            if (SelectStatement.IncludeColumn(column))
            {
               // Every line ends in a comma because the RecordNumber column is always written
               // after these.
               selectColumns.AppendFormat("\t{0} {1},{2}", ProjectTemplateBase.GetColumnAlias(column), Common.GetFieldTypeAsTSQLType(column), Environment.NewLine);
            }
            if (IncludeColumn(column))
            {
               searchParameters.AppendFormat("\t{0},{1}", Common.GetSqlParameterLine(column), Environment.NewLine);

               // Receives only the column parameters, since those are the only names the dynamic
               // SQL references; the MatchEmpty, sort and paging parameters are tested outside it.
               parametersVariable.AppendFormat("\t{0},{1}", Common.GetSqlParameterLine(column), Environment.NewLine);

               // Built in the same order and from the same columns as parametersVariable, because
               // sp_executesql binds unnamed arguments by position.
               returnColumns.AppendFormat(", {0}\t\t@{1}", Environment.NewLine, ProjectTemplateBase.GetColumnAlias(column));

               if (column.IsRequired == false)
               {
                  // Special handling for non-required parameters
                  Table.Domain = this.Domain;
                  // A nullable column gets an extra required BIT parameter named
                  // {alias}MatchEmpty, which lets a caller ask for rows where the column is empty,
                  // since a null criterion otherwise means no filter. The Column object exists
                  // only so GetSqlParameterLine can format that parameter.
                  Column matchEmpty = new Column(ProjectTemplateBase.GetColumnAlias(column) + "MatchEmpty", Table);
                  matchEmpty.Name = ProjectTemplateBase.GetColumnAlias(column) + "MatchEmpty";
                  matchEmpty.OriginalSQLType = "BIT";
                  matchEmpty.Length = 0;
                  matchEmpty.Precision = 0;
                  matchEmpty.Scale = 0;
                  matchEmpty.NetDataType = "System.Boolean";
                  matchEmpty.IsRequired = true;
                  matchEmpty.SqlType = SqlType.Bit;

                  searchParameters.AppendFormat("\t{0},{1}", Common.GetSqlParameterLine(matchEmpty), Environment.NewLine);
               }
            }
         }

         // Sorting and paging parameters always close the list; @PageSize has no trailing comma,
         // so the parameter list stays valid even when no column is searchable.
         searchParameters.AppendFormat("\t@SortBy tinyint,{0}", Environment.NewLine);
         searchParameters.AppendFormat("\t@SortDirection tinyint,{0}", Environment.NewLine);
         searchParameters.AppendFormat("\t@PageIndex int ,{0}", Environment.NewLine);
         searchParameters.AppendFormat("\t@PageSize int{0}", Environment.NewLine);

         // Every entry ends with a comma followed by a newline, so removing NewLine.Length + 1
         // characters drops the final separator. When no column is searchable, the string stays
         // empty and nothing is removed.
         if (parametersVariable.Length > 0)
         {
            parametersVariable.Remove(parametersVariable.Length - (Environment.NewLine.Length + 1), Environment.NewLine.Length + 1);
         }

         // ColumnNames and ColumnValues are filled in step, one entry each per column, so each
         // bracketed name lines up with its alias or with an empty string.
         StatementBuilder builder = new StatementBuilder(ProcedureTypes.Select, String.Format("[dbo].[{0}]", Table.Name));

         foreach (Column column in Table.Columns)
         {
            if (IncludeColumn(column) || SelectStatement.IncludeColumn(column))
            {
               builder.ColumnNames.Add(String.Format("[{0}]", column.Name));

               if (column.Name != ProjectTemplateBase.GetColumnAlias(column))
               {
                  // Sql needs to alias the result colum with the generator alias
                  builder.ColumnValues.Add(ProjectTemplateBase.GetColumnAlias(column));
               }
               else
               {
                  // Sql column name and generator alias is identical, no need to alias the result column
                  builder.ColumnValues.Add(String.Empty);
               }
            }
         }

         WriteLine("CREATE PROCEDURE " + StoredProcedureName);
         WriteLine("(");
         WriteLine(searchParameters.ToString());
         WriteLine(")");
         WriteLine("AS");
         WriteLine();
         WriteLine("\tDECLARE @parameters NVARCHAR(4000)");
         WriteLine("\tSET @parameters = '");
         WriteLine(parametersVariable.ToString() + "'");
         WriteLine();
         WriteLine("\tDECLARE @select NVARCHAR(4000)");
         WriteLine("\tSET @select = '");
         // The builder's SELECT text is embedded inside a quoted T-SQL literal that the appended
         // quote closes.
         WriteLine(builder.Build() + "'");
         WriteLine();
         WriteLine("\tDECLARE @where NVARCHAR(4000)");
         WriteLine("\tSET @where = ''");

         foreach (Column column in Table.Columns)
         {
            if (IncludeColumn(column))
            {
               bool isString = false;

               // These types are tested with ISNULL(@p, ''), so an empty string means "no filter"
               // just as NULL does; all other types are tested only with IS NOT NULL.
               switch (column.SqlType)
               {
                  case SqlType.NChar:
                  case SqlType.NText:
                  case SqlType.NVarChar:
                  case SqlType.Variant:
                  case SqlType.Char: 
                  case SqlType.SmallDateTime: 
                  case SqlType.Text: 
                  case SqlType.VarChar:
                  {
                     isString = true;
                     break;
                  }
               }

               this.WriteLine();

               if (isString)
               {
                  this.WriteLine("\tIF (ISNULL(@{0}, '') != '')", ProjectTemplateBase.GetColumnAlias(column));
                  this.WhereStatement(String.Format("{0} = @{1}", column.Name, ProjectTemplateBase.GetColumnAlias(column)));

                  if (column.IsRequired == false)
                  {
                     this.WriteLine("\tIF (ISNULL(@{0}, '') = '' AND @{0}MatchEmpty = 1)", ProjectTemplateBase.GetColumnAlias(column));
                     // The quotes are doubled because WhereStatement places this text inside a
                     // '...' literal, so the stored condition reads ISNULL(col, '') = ''.
                     this.WhereStatement(String.Format("ISNULL({0}, '''') = ''''", column.Name));
                  }
               }
               else
               {
                  this.WriteLine("\tIF (@{0} IS NOT NULL)", ProjectTemplateBase.GetColumnAlias(column));
                  this.WhereStatement(String.Format("{0} = @{1}", column.Name, ProjectTemplateBase.GetColumnAlias(column)));

                  if (column.IsRequired == false)
                  {
                     this.WriteLine("\tIF (@{0} IS NULL AND @{0}MatchEmpty = 1)", ProjectTemplateBase.GetColumnAlias(column));
                     this.WhereStatement(String.Format("{0} IS NULL", column.Name));
                  }
               }
            }
         }

         WriteLine();
         WriteLine("\tDECLARE @orderBy NVARCHAR(4000)");
         WriteLine();
         WriteLine("\tSET @orderBy = ''");

         // The index is 1-based and counts only searchable columns in table order, so @SortBy = 3
         // selects the third searchable column. A value that matches no column leaves @orderBy
         // empty, and the rows come back unordered.
         int column_index = 0;

         foreach (Column column in Table.Columns)
         {
            if (IncludeColumn(column))
            {
               column_index++;
               WriteOrderByClause(column_index, column.Name);
            }
         }

         WriteLine();
         WriteLine("\tDECLARE @sql NVARCHAR(4000)");
         WriteLine();
         WriteLine("\tSET @sql = @select + @where + @orderBy");
         WriteLine();
         // Example with @PageIndex 2 and @PageSize 10: @MaximumRecords is 30, SET ROWCOUNT stops
         // the insert after 30 rows, IDENTITY numbers them 1 to 30, and the final filter
         // RecordNumber > 20 returns rows 21 to 30. A @PageSize of 0 or less runs the query
         // unpaged.
         WriteLine("\tIF (@PageSize > 0)");
         WriteLine("\tBEGIN");
         WriteLine();
         WriteLine("\t\tSET @sql = '");
         WriteLine("DECLARE @tblPaging TABLE");
         WriteLine("(");
         WriteLine(selectColumns.ToString());
         WriteLine("\tRecordNumber INT IDENTITY(1, 1)");
         WriteLine(")");
         WriteLine();
         WriteLine("DECLARE @MaximumRecords INT");
         // The page arithmetic runs in the outer procedure and is spliced into the inner batch as
         // a literal number by closing and reopening the string.
         WriteLine("SET @MaximumRecords = ' + CAST(((@PageIndex + 1) * @PageSize) AS NVARCHAR(10)) + '");
         WriteLine();
         WriteLine("SET ROWCOUNT @MaximumRecords");
         WriteLine();
         // INSERT INTO has no column list, so the SELECT's columns fill the table's columns by
         // position, while RecordNumber is filled by IDENTITY.
         WriteLine("INSERT INTO @tblPaging'");
         WriteLine(" + @sql");
         WriteLine(" + '");
         WriteLine();
         WriteLine("SET ROWCOUNT 0");
         WriteLine();
         WriteLine("SELECT *");
         WriteLine("FROM @tblPaging");
         WriteLine("WHERE RecordNumber > ' + CAST((@PageIndex * @PageSize) AS NVARCHAR(10))");
         WriteLine();
         WriteLine("END");
         WriteLine();
         WriteLine("\tEXECUTE sp_executesql @sql,");
         WriteLine("\t\t@parameters{0}", returnColumns.ToString());
         WriteLine();
         WriteLine();
         // CREATE PROCEDURE must be the only statement in its batch, so GO ends the batch here.
         WriteLine("GO");
         WriteLine();
         WriteLine();
      }

      private void WhereStatement(string statement)
      {
         WriteLine("\tBEGIN");
         WriteLine();
         WriteLine("\t\tIF (@where = '')");
         WriteLine("\t\tBEGIN");
         WriteLine();
         WriteLine("\t\t\tSET @where = @where + ' WHERE '");
         WriteLine();
         WriteLine("\t\tEND");
         WriteLine("\t\tELSE");
         WriteLine("\t\tBEGIN");
         WriteLine();
         WriteLine("\t\t\tSET @where = @where + ' AND '");
         WriteLine();
         WriteLine("\t\tEND");
         WriteLine();
         WriteLine("\t\tSET @where = @where + '{0}'", statement);
         WriteLine();
         WriteLine("\tEND");
      }

      private void WriteOrderByClause(int index, string columnName)
      {
         WriteLine();
         WriteLine("\tIF (@SortBy = {0} AND @SortDirection = 0)", index);
         WriteLine("\tBEGIN");
         WriteLine();
         WriteLine("\t\tSET @orderBy = ' ORDER BY {0}'", columnName);
         WriteLine();
         WriteLine("\tEND");
         WriteLine("\tELSE IF (@SortBy = {0} AND @SortDirection = 1)", index);
         WriteLine("\tBEGIN");
         WriteLine();
         WriteLine("\t\tSET @orderBy = ' ORDER BY {0} DESC'", columnName);
         WriteLine();
         WriteLine("\tEND");
      }

      /// <summary>
      /// Identity columns are excluded unless they are also the primary key. Next, columns flagged
      /// as ignored for search are excluded, and any remaining column is included only if data
      /// access can read it.
      /// </summary>
      public static bool IncludeColumn(Column item)
      {
         if (item.IsIdentity && item.IsPrimaryKey == false)
            return false;

         if (ProjectTemplateBase.SearchFieldIgnored(item))
            return false;

         return ProjectTemplateBase.GetColumnDataAccessCanRead(item);
      }
   }
}
