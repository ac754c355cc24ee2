// Stand-in for the SmartCode code generator's database model (SmartCode.Model): a domain with its tables and their
// columns, each with extended properties. Only the members that the Cylarel templates call; Domain.Load reads a
// model from a small XML file (see the README).
namespace SmartCode.Model
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;

	/// <summary>
	/// The SQL type of a column.
	/// </summary>
	public enum SqlType
	{
		BigInt,
		Binary,
		Bit,
		Char,
		DateTime,
		Decimal,
		Float,
		Image,
		Int,
		Money,
		NChar,
		NText,
		NVarChar,
		Real,
		SmallDateTime,
		SmallInt,
		Text,
		TinyInt,
		UniqueIdentifier,
		VarBinary,
		VarChar,
		Variant,
	}

	/// <summary>
	/// A model object that carries extended properties.
	/// </summary>
	public abstract class ModelObject
	{
		private readonly Dictionary<string, string> _extendedProperties = new Dictionary<string, string>();

		public string GetExtendedPropertyValue(string key)
		{
			return this.GetExtendedPropertyValue(key, null);
		}

		public string GetExtendedPropertyValue(string key, string defaultValue)
		{
			string value;
			return this._extendedProperties.TryGetValue(key, out value) ? value : defaultValue;
		}

		public bool GetExtendedPropertyValue(string key, bool defaultValue)
		{
			string value = this.GetExtendedPropertyValue(key);
			return value == null ? defaultValue : bool.Parse(value);
		}

		internal void ReadExtendedProperties(XmlElement element)
		{
			foreach (XmlElement property in element.SelectNodes("property"))
			{
				this._extendedProperties[property.GetAttribute("name")] = property.GetAttribute("value");
			}
		}
	}

	/// <summary>
	/// A database model: the connection's tables and the domain's extended properties.
	/// </summary>
	public class Domain : ModelObject
	{
		public Domain()
		{
			this.ConnectionInfo = new ConnectionInfo();
		}

		public ConnectionInfo ConnectionInfo { get; private set; }

		/// <summary>
		/// Reads a model file: a domain element with property elements and table elements, each table with
		/// property and column elements.
		/// </summary>
		public static Domain Load(string path)
		{
			XmlDocument document = new XmlDocument();
			document.Load(path);

			Domain domain = new Domain();
			domain.ReadExtendedProperties(document.DocumentElement);

			foreach (XmlElement tableElement in document.DocumentElement.SelectNodes("table"))
			{
				Table table = new Table(tableElement.GetAttribute("name"), domain);
				table.Code = tableElement.GetAttribute("code");
				table.ReadExtendedProperties(tableElement);

				foreach (XmlElement columnElement in tableElement.SelectNodes("column"))
				{
					Column column = new Column(columnElement.GetAttribute("name"), table);
					column.Code = columnElement.GetAttribute("code");
					column.NetDataType = columnElement.GetAttribute("netDataType");
					column.SqlType = (SqlType)Enum.Parse(typeof(SqlType), columnElement.GetAttribute("sqlType"), true);
					column.OriginalSQLType = columnElement.GetAttribute("originalSqlType");
					column.Length = ReadNumber(columnElement, "length");
					column.Precision = ReadNumber(columnElement, "precision");
					column.Scale = ReadNumber(columnElement, "scale");
					column.IsRequired = columnElement.GetAttribute("isRequired") == "true";
					column.IsPrimaryKey = columnElement.GetAttribute("isPrimaryKey") == "true";
					column.IsIdentity = columnElement.GetAttribute("isIdentity") == "true";
					column.DefaultValue = columnElement.GetAttribute("defaultValue");
					column.ReadExtendedProperties(columnElement);
					table.Columns.Add(column);
				}

				domain.ConnectionInfo.Tables.Add(table);
			}

			return domain;
		}

		private static int ReadNumber(XmlElement element, string attribute)
		{
			string value = element.GetAttribute(attribute);
			return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The connection of a domain: its tables.
	/// </summary>
	public class ConnectionInfo
	{
		public ConnectionInfo()
		{
			this.Tables = new List<Table>();
		}

		public List<Table> Tables { get; private set; }
	}

	/// <summary>
	/// A table of the model.
	/// </summary>
	public class Table : ModelObject
	{
		public Table(string name, Domain domain)
		{
			this.Name = name;
			this.Domain = domain;
			this.Columns = new List<Column>();
		}

		public string Name { get; set; }

		public string Code { get; set; }

		public Domain Domain { get; set; }

		public List<Column> Columns { get; private set; }

		public List<Column> PrimaryKeyColumns()
		{
			return this.Columns.FindAll(delegate(Column column) { return column.IsPrimaryKey; });
		}

		/// <summary>
		/// Finds a column by its name; null when the table has none of that name.
		/// </summary>
		public Column FindColumn(string name)
		{
			return this.Columns.Find(delegate(Column column) { return column.Name == name; });
		}
	}

	/// <summary>
	/// A column of a table.
	/// </summary>
	public class Column : ModelObject
	{
		public Column(string name, Table table)
		{
			this.Name = name;
			this.Table = table;
		}

		public string Name { get; set; }

		public string Code { get; set; }

		public Table Table { get; private set; }

		/// <summary>
		/// Gets or sets the CLR type name of the column's values, such as System.Guid.
		/// </summary>
		public string NetDataType { get; set; }

		public string OriginalSQLType { get; set; }

		public SqlType SqlType { get; set; }

		public int Length { get; set; }

		public int Precision { get; set; }

		public int Scale { get; set; }

		public bool IsRequired { get; set; }

		public bool IsPrimaryKey { get; set; }

		public bool IsIdentity { get; set; }

		public string DefaultValue { get; set; }
	}
}
