/*
 * Holds the message and XPath strings for reading a project definition file. Project.Load maps the
 * dn prefix to NamespaceUri, then reads the project attributes and Item nodes with the absolute
 * paths; the relative paths resolve only against a node already selected.
 */
namespace Cylarel.CodeSmith
{
	/// <summary>
	/// Class used for storing constant values.
	/// </summary>
	internal class Constants
	{
		/// <summary>
		/// Thrown by Project's ProductName, Name, BaseNamespace and Items getters until Load has
		/// completed.
		/// </summary>
		public const string ProjectNotLoadedMessage		= "The project configuration is not loaded.";
		/// <summary>
		/// A dn: step selects nothing unless the namespace manager maps this prefix to
		/// NamespaceUri.
		/// </summary>
		public const string NamespacePrefix				= "dn";
		public const string NamespaceUri				= "http://cylarel.example/generatecode/projectdefinition.xsd";

		/// <summary>
		/// Project.Load reads the Value of each of these three matches directly, so each attribute
		/// must be present.
		/// </summary>
		public const string ProductNameXPath			= "//dn:Project/@ProductName";
		public const string ProjectNameXPath			= "//dn:Project/@Name";
		public const string BaseNamespaceXPath			= "//dn:Project/@BaseNamespace";
		/// <summary>
		/// Each match becomes one Project.Items entry keyed by item name; Hashtable.Add throws on a
		/// duplicate name.
		/// </summary>
		public const string ItemsXPath					= "//dn:Project/dn:Items/dn:Item";

		/// <summary>
		/// Relative to an already selected node, not the document root.
		/// </summary>
		public const string FieldsXPath					= "dn:Fields/dn:Field";
		public const string BinaryReferencesXPath		= "dn:BinaryReferences/dn:BinaryReference";
		public const string ProjectReferencesXPath		= "dn:ProjectReferences/dn:ProjectReference";

		/// <summary>
		/// ItemNameXPath and FieldNameXPath share one value.
		/// </summary>
		public const string PluralNameXPath				= "@PluralName";
		public const string ItemNameXPath				= "@Name";
		public const string SingularNameXPath			= "@SingularName";
		public const string FieldNameXPath				= "@Name";
		public const string IsPrimaryKeyXPath			= "@IsPrimaryKey";
		public const string DataTypeXPath				= "@DataType";
		public const string IsRequiredXPath				= "@IsRequired";
		public const string LengthXPath					= "@Length";
		public const string BusinessCanCreateXPath		= "@BusinessCanCreate";
		public const string BusinessCanDeleteXPath		= "@BusinessCanDelete";
		public const string BusinessCanReadXPath		= "@BusinessCanRead";
		public const string BusinessCanSearchXPath		= "@BusinessCanSearch";
		public const string BusinessCanUpdateXPath		= "@BusinessCanUpdate";
		public const string BusinessDataTypeXPath		= "@BusinessDataType";
		public const string BusinessAddNamespaceXPath	= "@BusinessAddNamespace";
		public const string DataAccessCanCreateXPath	= "@DataAccessCanCreate";
		public const string DataAccessCanDeleteXPath	= "@DataAccessCanDelete";
		public const string DataAccessCanReadXPath		= "@DataAccessCanRead";
		public const string DataAccessCanSearchXPath	= "@DataAccessCanSearch";
		public const string DataAccessCanUpdateXPath	= "@DataAccessCanUpdate";
		public const string SearchIsRequiredXPath		= "@SearchIsRequired";
		public const string PathXPath					= "@Path";
		public const string IsServiceReferenceXPath		= "@IsServiceReference";
		public const string IsBusinessReferenceXPath	= "@IsBusinessReference";
		public const string IsDataReferenceXPath		= "@IsDataReference";
	}
}
