/*
 * Base for the generator's templates, supplying shared lookups of column and table metadata stored
 * as extended properties, and of domain-wide settings. The static helpers resolve aliases and
 * boolean flags for a given column or table, so derived templates and their static filters can
 * call them without an instance. The instance properties read the domain settings on first use and
 * keep non-empty results in private fields, so Domain must be set before they are read.
 */
using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates
{
	public abstract class ProjectTemplateBase : global::SmartCode.Template.TemplateBase
	{
		/// <summary>
		/// Falls back from the Alias extended property to Code and then to Name, taking the first
		/// non-empty one. For example, no alias and a Code of FirstName gives FirstName.
		/// </summary>
		public static string GetColumnAlias(Column item)
		{
			string alias = item.GetExtendedPropertyValue("Alias");

			if (string.IsNullOrEmpty(alias))
			{
				alias = item.Code;
				if (string.IsNullOrEmpty(alias))
				{
					return item.Name;
				}

				return alias;
			}

			return alias;
		}

		/// <summary>
		/// The create, delete, read and update flags below pass true as their fallback, while the
		/// two search flags further down pass false.
		/// </summary>
		public static bool GetColumnBusinessCanCreate(Column item)
		{
			return item.GetExtendedPropertyValue("BusinessCanCreate", true);
		}

		public static bool GetColumnBusinessCanDelete(Column item)
		{
			return item.GetExtendedPropertyValue("BusinessCanDelete", true);
		}

		public static bool GetColumnBusinessCanRead(Column item)
		{
			return item.GetExtendedPropertyValue("BusinessCanRead", true);
		}

		public static bool GetColumnBusinessCanUpdate(Column item)
		{
			return item.GetExtendedPropertyValue("BusinessCanUpdate", true);
		}

		public static bool GetColumnDataAccessCanCreate(Column item)
		{
			return item.GetExtendedPropertyValue("DataAccessCanCreate", true);
		}

		public static bool GetColumnDataAccessCanDelete(Column item)
		{
			return item.GetExtendedPropertyValue("DataAccessCanDelete", true);
		}

		public static bool GetColumnDataAccessCanRead(Column item)
		{
			return item.GetExtendedPropertyValue("DataAccessCanRead", true);
		}

		public static bool GetColumnDataAccessCanUpdate(Column item)
		{
			return item.GetExtendedPropertyValue("DataAccessCanUpdate", true);
		}

		/// <summary>
		/// Uses the PluralAlias extended property if set. Otherwise it strips a case-sensitive tbl
		/// or vew prefix from Code, so tblCustomers gives Customers while Customers stays as is.
		/// </summary>
		public static string GetTablePluralAlias(Table item)
		{
			string alias = item.GetExtendedPropertyValue("PluralAlias");

			if (string.IsNullOrEmpty(alias) == false)
			{
				return alias;
			}
			else
			{
				alias = item.Code;
				if (alias.StartsWith("tbl") || alias.StartsWith("vew"))
				{
					alias = alias.Substring(3);
				}

				return alias;
			}
		}

		/// <summary>
		/// Without a SingularAlias property, the singular form is derived from the plural alias, so
		/// the tbl/vew prefix rule applies here too.
		/// </summary>
		public static string GetTableSingularAlias(Table item)
		{
			string alias = item.GetExtendedPropertyValue("SingularAlias");

			if (string.IsNullOrEmpty(alias) == false)
			{
				return alias;
			}
			else
			{
				alias = StringHelper.GetSingularName(GetTablePluralAlias(item));

				return alias;
			}
		}

		public static bool SearchFieldIgnored(Column item)
		{
			return item.GetExtendedPropertyValue("SearchFieldIgnored", false);
		}

		public static bool SearchItemIsRequired(Column item)
		{
			return item.GetExtendedPropertyValue("SearchValueRequired", false);
		}

		public string BaseNamespace
		{
			get
			{
				// An empty or null value is never kept as cached, so a domain without
				// BaseNamespace is queried again on every read. The other cached properties below
				// work the same way.
				if (string.IsNullOrEmpty(_baseNamespace) == false)
				{
					return _baseNamespace;
				}
				else
				{
					_baseNamespace = Domain.GetExtendedPropertyValue("BaseNamespace");

					return _baseNamespace;
				}
			}
		}

		public string ConditionalExecuteActivityTypeName
		{
			get
			{
				if (string.IsNullOrEmpty(_conditionalExecuteActivityTypeName) == false)
				{
					return _conditionalExecuteActivityTypeName;
				}
				else
				{
					_conditionalExecuteActivityTypeName = Domain.GetExtendedPropertyValue("ConditionalExecuteActivityTypeName", "Cylarel.Framework.Workflow.Activities.ConditionalExecuteActivity, Cylarel.Framework.Workflow, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");

					return _conditionalExecuteActivityTypeName;
				}
			}
		}

		public string SecurityHelperTypeName
		{
			get
			{
				if (string.IsNullOrEmpty(_securityHelperTypeName) == false)
				{
					return _securityHelperTypeName;
				}
				else
				{
					_securityHelperTypeName = Domain.GetExtendedPropertyValue("SecurityHelperTypeName", "Cylarel.Jabiru.Common.SecurityHelper, Cylarel.Jabiru.Common, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");

					return _securityHelperTypeName;
				}
			}
		}

		public string ServiceName
		{
			get
			{
				if (string.IsNullOrEmpty(_serviceName) == false)
				{
					return _serviceName;
				}
				else
				{
					_serviceName = Domain.GetExtendedPropertyValue("ServiceName");

					return _serviceName;
				}
			}
		}

		#region Declarations

		private string _baseNamespace;
		private string _serviceName;
		private string _conditionalExecuteActivityTypeName;
		private string _securityHelperTypeName;

		#endregion
	}
}
