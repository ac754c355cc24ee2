/*
 * Extends the shared template base with helpers for templates bound to one table. It emits using
 * lines, ADO.NET SqlParameter setup and SqlDataReader reads as source text, and lazily computes
 * the table aliases. Each helper writes through WriteLine at fixed indentation, so its output
 * belongs inside method bodies the calling template has already opened. The parameter code refers
 * to a variable named command and, by default, to a _request object; the read code refers to a
 * variable named reader. Names in the emitted code come from the camel-cased column alias.
 */
using System;
using System.Data;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates
{
	public abstract class TableTemplateBase : ProjectTemplateBase
	{
		#region Protected methods

		protected void AppendNamespaces()
		{
			// Only C# outputs get the using line, and it is written at most once, on the first
			// column whose NetDataType is SettingsList.
			if (OutputFileName.EndsWith(".cs"))
			{
				foreach (Column item in Table.Columns)
				{
					if (item.NetDataType == "SettingsList")
					{
						WriteLine("using Cylarel.Jabiru.Services.Common;");
						break;
					}
				}
			}
		}

		/// <summary>
		/// The shorter overloads fill in no forced nullability, input direction and an empty field
		/// name. That empty name later becomes _request plus the alias.
		/// </summary>
		protected void CreateSqlParameter(Column item)
		{
			CreateSqlParameter(item, false, ParameterDirection.Input);
		}

		protected void CreateSqlParameter(Column item, bool forceNullable)
		{
			CreateSqlParameter(item, forceNullable, ParameterDirection.Input);
		}

		protected void CreateSqlParameter(Column item, ParameterDirection direction)
		{
			CreateSqlParameter(item, false, direction);
		}

		protected void CreateSqlParameter(Column item, bool forceNullable, ParameterDirection direction)
		{
			CreateSqlParameter(item, forceNullable, direction, string.Empty);
		}

		protected void CreateSqlParameter(Column item, bool forceNullable, ParameterDirection direction, string fieldName)
		{
			WriteLine("                    SqlParameter {0}Parameter = new SqlParameter(\"{1}\", System.Data.SqlDbType.{2});", StringHelper.ToCamelCase(GetColumnAlias(item)), GetColumnAlias(item), Common.GetSqlDbType(item.NetDataType));
			// Input is the SqlParameter default direction, so only Output and InputOutput get an
			// explicit Direction line.
			if (direction == ParameterDirection.Output)
			{
				WriteLine("                    {0}Parameter.Direction = System.Data.ParameterDirection.Output;", StringHelper.ToCamelCase(GetColumnAlias(item)));
			}
			else if (direction == ParameterDirection.InputOutput)
			{
				WriteLine("                    {0}Parameter.Direction = System.Data.ParameterDirection.InputOutput;", StringHelper.ToCamelCase(GetColumnAlias(item)));
			}

			// Output parameters get no value, and every other direction is assigned from
			// fieldName.
			if (direction != ParameterDirection.Output)
			{
				if (string.IsNullOrEmpty(fieldName))
				{
					fieldName = string.Format("_request.{0}", GetColumnAlias(item));
				}

				// Optional or forced-nullable columns get a runtime test: strings must be
				// non-empty, Guids must be non-null and not Guid.Empty, and other types must be
				// non-null. Values that fail the test become DBNull. For example, a nullable Guid
				// column aliased OwnerId whose value is Guid.Empty is sent as a SQL NULL.
				if (item.IsRequired == false || forceNullable)
				{
					if (item.NetDataType == "System.String")
					{
						WriteLine("                    if (String.IsNullOrEmpty({0}) == false)", fieldName);
					}
					else if (item.NetDataType == "System.Guid")
					{
						WriteLine("                    if (({0} != null) && ({0}.Equals(Guid.Empty) == false))",
							fieldName);
					}
					else
					{
						WriteLine("                    if ({0} != null)", fieldName);
					}

					WriteLine("                    {");
					WriteLine("                        {0}Parameter.Value = {1};", StringHelper.ToCamelCase(GetColumnAlias(item)), fieldName);
					WriteLine("                    }");
					WriteLine("                    else");
					WriteLine("                    {");
					WriteLine("                        {0}Parameter.IsNullable = true;", StringHelper.ToCamelCase(GetColumnAlias(item)));
					WriteLine("                        {0}Parameter.Value = DBNull.Value;", StringHelper.ToCamelCase(GetColumnAlias(item)));

					WriteLine("                    }");
				}
				else
				{
					WriteLine("                    {0}Parameter.Value = {1};", StringHelper.ToCamelCase(GetColumnAlias(item)), fieldName);
				}
			}

			WriteLine("                    command.Parameters.Add({0}Parameter);", StringHelper.ToCamelCase(GetColumnAlias(item)));
			WriteLine();
		}

		protected void ReadSqlColumn(Column item, string entityName)
		{
			// The reader method name chosen by Common decides which of three read forms is written
			// below.
			string methodName = Common.GetSqlDataReaderReadMethodName(item.NetDataType);

			// Optional columns are read only when they are not DBNull. Otherwise they are set to
			// Common.GetDefaultValue's expression for the column.
			if (item.IsRequired == false)
			{
				WriteLine("                        if (reader.IsDBNull(reader.GetOrdinal(\"{0}\")) == false)", GetColumnAlias(item));
				WriteLine("                        {");
				if (methodName == "GetBytes")
				{
					// Calling GetBytes with a null buffer returns the field's length, which sizes
					// the array before the second call copies the bytes in. The length is cast to
					// int for that second call.
					WriteLine("                                long {0}Length = reader.{1}(reader.GetOrdinal(\"{2}\"), 0, null, 0, 0);", StringHelper.ToCamelCase(GetColumnAlias(item)), methodName, GetColumnAlias(item));
					WriteLine("                                {0}.{1} = new byte[{2}Length];", entityName, GetColumnAlias(item), StringHelper.ToCamelCase(GetColumnAlias(item)));
					WriteLine("                                reader.{0}(reader.GetOrdinal(\"{1}\"), 0, {2}.{1}, 0, (int){3}Length);", methodName, GetColumnAlias(item), entityName, StringHelper.ToCamelCase(GetColumnAlias(item)));
				}
				else if (methodName == "GetValue")
				{
					// GetValue returns object, so the emitted line casts the result to the
					// column's NetDataType.
					WriteLine("                                {0}.{1} = ({2})reader.GetValue(reader.GetOrdinal(\"{1}\"));", entityName, GetColumnAlias(item), item.NetDataType);
				}
				else
				{
					WriteLine("                                {0}.{1} = reader.{2}(reader.GetOrdinal(\"{1}\"));", entityName, GetColumnAlias(item), methodName);
				}
				WriteLine("                        }");
				WriteLine("                        else");
				WriteLine("                        {");
				WriteLine("                            {0}.{1} = {2};", entityName, GetColumnAlias(item), Common.GetDefaultValue(item));
				WriteLine("                        }");
				WriteLine();
			}
			else
			{
				if (methodName == "GetBytes")
				{
					WriteLine("                            long {0}Length = reader.{1}(reader.GetOrdinal(\"{2}\"), 0, null, 0, 0);", StringHelper.ToCamelCase(GetColumnAlias(item)), methodName, GetColumnAlias(item));
					WriteLine("                            {0}.{1} = new byte[{2}Length];", entityName, GetColumnAlias(item), StringHelper.ToCamelCase(GetColumnAlias(item)));
					WriteLine("                            reader.{0}(reader.GetOrdinal(\"{1}\"), 0, {2}.{1}, 0, (int){3}Length);", methodName, GetColumnAlias(item), entityName, StringHelper.ToCamelCase(GetColumnAlias(item)));
				}
				else if (methodName == "GetValue")
				{
					WriteLine("                            {0}.{1} = ({2})reader.GetValue(reader.GetOrdinal(\"{1}\"));", entityName, GetColumnAlias(item), item.NetDataType);
				}
				else
				{
					WriteLine("                            {0}.{1} = reader.{2}(reader.GetOrdinal(\"{1}\"));", entityName, GetColumnAlias(item), methodName);
				}
			}
		}

		/// <summary>
		/// True for string columns whose alias contains Settings, case-sensitively, or equals
		/// metadata in any case. UserSettings and MetaData match, while usersettings does not.
		/// </summary>
		protected static bool IsSettingsColumn(Column item)
		{
			string name = GetColumnAlias(item);

			return item.NetDataType == "System.String" && (name.Contains("Settings") || name.ToLower() == "metadata");
		}

		#endregion

		#region Properties

		protected string PluralAlias
		{
			get
			{
				// The alias is computed from Table on first read and then kept. An empty result is
				// recomputed on each read, and SingularAlias below works the same way.
				if (string.IsNullOrEmpty(_pluralAlias) == false)
				{
					return _pluralAlias;
				}
				else
				{
					_pluralAlias = GetTablePluralAlias(Table);
					return _pluralAlias;
				}
			}
		}

		protected string SingularAlias
		{
			get
			{
				if (string.IsNullOrEmpty(_singularAlias) == false)
				{
					return _singularAlias;
				}
				else
				{
					_singularAlias = GetTableSingularAlias(Table);
					return _singularAlias;
				}
			}
		}

		#endregion

		#region Declarations

		private string _pluralAlias;
		private string _singularAlias;

		#endregion
	}
}
