/*
 * Holds static helpers that the templates use to build SQL script text. They also map column and
 * .NET type names to T-SQL types, SqlDbType names, C# default-value literals and SqlDataReader
 * getter names. Every method returns a string and keeps no state.
 */
using System;
using System.Data;

using SmartCode.Model;
using SmartCode.Template;

using DbType=System.Data.DbType;

namespace Cylarel.SmartCode.Templates.Utils
{
	/// <summary>
	/// The <see cref="Common"/> class is used to store common
	/// values and functionality for the Cylarel templates.
	/// </summary>
	class Common
	{
		#region Constants
		public const string SP_NAME_PREFIX = "sp";
		#endregion

		#region Methods

		/// <summary>
		/// Builds a script that switches to the given database and drops the named procedure when
		/// sysobjects lists it with type P, then ends the batch with GO. Lines end with \n and are
		/// indented with tabs.
		/// </summary>
		public static string GetStoredProcedureDelete(string dataSource, string spName)
		{
			string outstring = string.Empty;
			
			outstring += "\n";
			outstring += "\tUSE " + dataSource + "\n";
			outstring += "\n";
			outstring += "\t-- First delete the stored procedure if it already exists." + "\n";
			outstring += "\tIf (EXISTS (SELECT * FROM dbo.sysobjects" + "\n";
			outstring += "\t\t\tWHERE (Name = '" + spName + "') AND (Type = 'P')))" + "\n";
			outstring += "\t\tDROP PROCEDURE " + spName + "\n";
			outstring += "\tGO" + "\n";

			return outstring;
		}

		public static string GetSimpleStoredProcedureHeader(string strCommentPrefix, 
			TemplateBase oTemplate, string strStoredProcPurpose)
		{
			string outputString = string.Empty;
			
			outputString += strCommentPrefix + " This stored procedure was created " + Environment.NewLine;
			// The time is read from the clock when the header is built, so the same template
			// produces different header text on each run.
			outputString += strCommentPrefix + " on " + System.DateTime.Now.ToLongDateString() +
				" at " + System.DateTime.Now.ToLongTimeString() + "." + Environment.NewLine;
			outputString += strCommentPrefix + " Template: " + oTemplate.Name + Environment.NewLine;
			outputString += strCommentPrefix + " Purpose: " + strStoredProcPurpose + Environment.NewLine;
			 
			return outputString;
		}

		public static string GetSqlParameterLine(Column column)
		{
			// Gives a parameter declaration such as @OrderId INT, built from the column alias and
			// its upper-cased T-SQL type.
			return string.Format("@{0} {1}",
				ProjectTemplateBase.GetColumnAlias(column),
				GetFieldTypeAsTSQLType(column));
		}

		public static string GetFieldTypeAsTSQLType(Column column)
		{
			return GetFieldTypeAsTSQLType(
				column.OriginalSQLType, column.Length, column.Precision, column.Scale.ToString());
		}

		public static string GetFieldTypeAsTSQLType(string dataType, int length, int precision, string scale)
		{
			string tsqlType;
			
			// The type name is matched after removing identity, lowercasing and trimming, so int
			// identity matches int. A null dataType throws here.
			switch (dataType.Replace("identity", "").ToLower().Trim())
			{
				case "bigint":
				case "bit":
				case "datetime":
				case "image":
				case "int":
				case "money":
				case "ntext":
				case "smalldatetime":
				case "smallint":
				case "smallmoney":
				case "sql_variant":
				case "sysname":
				case "text":
				case "timestamp":
				case "tinyint":
				case "float":
				case "real":
				case "uniqueidentifier":
					tsqlType = dataType.Replace("identity", "").ToLower().Trim();
					break;
				// Sized types append the length to the unmodified name, so nvarchar with 50 gives
				// NVARCHAR(50). Decimal with precision 18 and scale 2 gives DECIMAL(18, 2), and
				// unlisted names give USERDEFINED_TYPE.
				case "binary":
				case "char":
				case "nchar":
				case "nvarchar":
				case "varbinary":
				case "varchar":
					tsqlType = dataType + "(" + length + ")";
					break;
				case "decimal":
				case "numeric":
					tsqlType = dataType + "(" + precision + ", " + scale + ")";
					break;
				default:
					tsqlType = "userdefined_type";
					break;
			}

			return tsqlType.ToUpper();
		}

		public static string Substring(string StringForRemove, string StringToRemove)
		{
			// Only the length of StringToRemove is used and its characters are never compared, so
			// a, b, with the separator , gives a, b.
			return Substring(StringForRemove, StringToRemove.Length);
		}

		public static string Substring(string StringForRemove, Int32 intCharactersToRemove)
		{
			string returnString = StringForRemove;

			// Empty or whitespace-only input is returned unchanged. Otherwise the last
			// intCharactersToRemove characters are cut, and a count larger than the length throws
			// ArgumentOutOfRangeException.
			if (StringForRemove.Trim().Length > 0)
			{
				returnString = StringForRemove.Substring(0, (StringForRemove.Length - intCharactersToRemove));
			}
			
			return returnString;
		}

		public static string GetDefaultValue(Column field)
		{
			// The results are C# source literals: an optional column gets null, a required column
			// gets its listed type's default, and unlisted types also fall back to null.
			if (!field.IsRequired)
			{
				return "null";
			}
 
			switch (field.NetDataType)
			{
				case "System.Guid":
					return "Guid.Empty";
				case "System.String":
					return "String.Empty";
				case "System.Byte":
				case "System.int":
				case "System.Int32":
				case "System.long":
				case "System.Int64":
					return "0";
				case "System.Boolean":
					return "false";
				case "System.DateTime":
					return "DateTime.MinValue";
			}

			return "null";
		}

		public static string GetSqlDbType(string netTypeName)
		{
			// A name that is already a DbType member, such as Int32 or String, is returned as that
			// name. A full name such as System.Int32 falls through to the switch and becomes Int,
			// and anything unmatched becomes Variant.
			if (Enum.IsDefined(typeof(DbType), netTypeName))
			{
				return Enum.Parse(typeof(DbType), netTypeName).ToString();
			}

			switch (netTypeName)
			{
				case "System.Guid":
					return SqlDbType.UniqueIdentifier.ToString();
				case "System.String":
					return SqlDbType.NVarChar.ToString();
				case "System.Boolean":
					return SqlDbType.Bit.ToString();
				case "System.DateTime":
					return SqlDbType.DateTime.ToString();
				case "System.Int32":
				case "System.int":
					return SqlDbType.Int.ToString();
				case "System.Int64":
				case "System.long":
					return SqlDbType.BigInt.ToString();
				case "System.Byte":
					return SqlDbType.TinyInt.ToString();
				case "System.Byte[]":
					return SqlDbType.VarBinary.ToString();
			}

			return SqlDbType.Variant.ToString();
		}

		public static string GetSqlDataReaderReadMethodName(string netTypeName)
		{
			// Types not listed fall back to GetValue.
			switch (netTypeName)
			{
				case "System.Guid":
					return "GetGuid";
				case "System.Byte":
					return "GetByte";
				case "System.Byte[]":
					return "GetBytes";
				case "System.String":
					return "GetString";
				case "System.Boolean":
					return "GetBoolean";
				case "System.DateTime":
					return "GetDateTime";
				case "System.Int32":
				case "System.int":
					return "GetInt32";
				case "System.Int64":
				case "System.long":
					return "GetInt64";
			}

			return "GetValue";
		}

		#endregion Methods
	}
}
