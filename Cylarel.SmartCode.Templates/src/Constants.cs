namespace Cylarel.SmartCode.Templates
{
	/// <summary>
	/// Provides constants used by the stored procedure generators.
	/// </summary>
	internal class Constants
	{
		/// <summary>
		/// Stores the base namespace constant.
		/// </summary>
		public const string BaseNamespace = "BaseNamespace";

		/// <summary>
		/// Stores the service name constant.
		/// </summary>
		public const string ServiceName = "ServiceName";

		/// <summary>
		/// Stores the type of the conditional execute activity constant.
		/// </summary>
		public const string ConditionalExecuteActivityTypeName = "ConditionalExecuteActivityTypeName";

		/// <summary>
		/// Stores the type of the security helper constant.
		/// </summary>
		public const string SecurityHelperTypeName = "SecurityHelperTypeName";

		/// <summary>
		/// Stores the singular alias constant.
		/// </summary>
		public const string SingularAlias = "SingularAlias";

		/// <summary>
		/// Stores the plural alias constant.
		/// </summary>
		public const string PluralAlias = "PluralAlias";

		/// <summary>
		/// Stores the alias constant.
		/// </summary>
		public const string Alias = "Alias";

		/// <summary>
		/// Stores the business can create constant.
		/// </summary>
		public const string BusinessCanCreate = "BusinessCanCreate";

		/// <summary>
		/// Stores the business can read constant.
		/// </summary>
		public const string BusinessCanRead = "BusinessCanRead";

		/// <summary>
		/// Stores the business can update constant.
		/// </summary>
		public const string BusinessCanUpdate = "BusinessCanUpdate";

		/// <summary>
		/// Stores the business can delete constant.
		/// </summary>
		public const string BusinessCanDelete = "BusinessCanDelete";

		/// <summary>
		/// Stores the data access can create constant.
		/// </summary>
		public const string DataAccessCanCreate = "DataAccessCanCreate";

		/// <summary>
		/// Stores the data access can read constant.
		/// </summary>
		public const string DataAccessCanRead = "DataAccessCanRead";

		/// <summary>
		/// Stores the data access can update constant.
		/// </summary>
		public const string DataAccessCanUpdate = "DataAccessCanUpdate";

		/// <summary>
		/// Stores the data access can delete constant.
		/// </summary>
		public const string DataAccessCanDelete = "DataAccessCanDelete";

		/// <summary>
		/// Stores the search value required constant.
		/// </summary>
		public const string SearchValueRequired = "SearchValueRequired";

		/// <summary>
		/// Stores the search field ignored constant.
		/// </summary>
		public const string SearchFieldIgnored = "SearchFieldIgnored";
	}
}
