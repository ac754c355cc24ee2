/*
 * Builds one immutable description of an entity field from an XML element, reading every setting
 * from that element's attributes through XPath with a shared namespace manager. The constructor is
 * the only place state is set: it fills readonly fields once, and the properties just return them.
 * Name is mandatory, and the SQL type drives a derived managed type. Each remaining attribute is
 * optional and is passed to a ConfigurationHelper call together with a fallback value.
 */
namespace Cylarel.CodeSmith
{
    #region Using Directives

    using System;
    using System.Data;
    using System.Xml;

    #endregion

    public class Field
    {
        #region Fields

        /// <summary>
        /// Per-field permission flags for the business layer. These and the data-access flags below
        /// are kept apart from the owning item's flags of the same names, and nothing here combines
        /// the two levels.
        /// </summary>
        private readonly bool _businessCanCreate;
        private readonly bool _businessCanDelete;
        private readonly bool _businessCanRead;
        private readonly bool _businessCanSearch;
        private readonly bool _businessCanUpdate;
        private readonly string _businessDataType;
        private readonly string _businessAddNamespace;
        private readonly bool _dataAccessCanCreate;
        private readonly bool _dataAccessCanDelete;
        private readonly bool _dataAccessCanRead;
        private readonly bool _dataAccessCanSearch;
        private readonly bool _dataAccessCanUpdate;
        /// <summary>
        /// The declared SQL type. _managedDataType is computed from it once in the constructor, and
        /// both are readonly, so the two always agree for a given instance.
        /// </summary>
        private readonly SqlDbType _dataType;
        private readonly bool _isPrimaryKey;
        private readonly bool _isIdentity;
        private readonly bool _isRequired;
        /// <summary>
        /// Length as read from the Length attribute; the constructor passes 0 as the fallback
        /// argument.
        /// </summary>
        private readonly int _length;
        private readonly Type _managedDataType;
        private readonly string _name;
        private readonly bool _searchIsRequired;
        #endregion

        #region Constructors and Destructors

        internal Field(XmlNode node, XmlNamespaceManager nsmanager)
        {
            // Name has no fallback. SelectSingleNode returns null when the attribute is missing,
            // so reading Value throws a NullReferenceException and the field cannot be built.
            _name = node.SelectSingleNode("@Name", nsmanager).Value;
            // SqlDbType.Variant is the fallback argument when the DataType attribute is absent.
            _dataType = ConfigurationHelper.GetOptionalSqlDbTypeValue(node.SelectSingleNode("@DataType", nsmanager), SqlDbType.Variant);
            // Must stay after the previous line. DataType returns _dataType, and if this line ran
            // first it would see the enum's zero value, SqlDbType.BigInt, instead of the declared
            // type.
            _managedDataType = ConfigurationHelper.GetManagedType(DataType);
            // Fallback arguments differ by flag. IsPrimaryKey, IsIdentity and SearchIsRequired get
            // false. IsRequired and all ten permission flags get true.
            _isPrimaryKey = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@IsPrimaryKey", nsmanager), false);
            _isRequired = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@IsRequired", nsmanager), true);
            _isIdentity = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@IsIdentity", nsmanager), false);
            _length = ConfigurationHelper.GetOptionalInt32Value(node.SelectSingleNode("@Length", nsmanager), 0);
            _businessCanCreate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanCreate", nsmanager), true);
            _businessCanDelete = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanDelete", nsmanager), true);
            _businessCanRead = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanRead", nsmanager), true);
            _businessCanSearch = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanSearch", nsmanager), true);
            _businessCanUpdate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanUpdate", nsmanager), true);
            // Both free-text settings are given string.Empty as their fallback argument, not null.
            _businessDataType = ConfigurationHelper.GetOptionalStringValue(node.SelectSingleNode("@BusinessDataType", nsmanager), string.Empty);
            _businessAddNamespace = ConfigurationHelper.GetOptionalStringValue(node.SelectSingleNode("@BusinessAddNamespace", nsmanager), string.Empty);
            _dataAccessCanCreate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanCreate", nsmanager), true);
            _dataAccessCanDelete = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanDelete", nsmanager), true);
            _dataAccessCanRead = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanRead", nsmanager), true);
            _dataAccessCanSearch = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanSearch", nsmanager), true);
            _dataAccessCanUpdate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanUpdate", nsmanager), true);
            _searchIsRequired = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@SearchIsRequired", nsmanager), false);
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return _name; }
        }

        public SqlDbType DataType
        {
            get { return _dataType; }
        }

        /// <summary>
        /// Derived from DataType by ConfigurationHelper.GetManagedType at construction, not looked
        /// up again on each access.
        /// </summary>
        public Type ManagedDataType
        {
            get { return _managedDataType; }
        }

        public bool IsPrimaryKey
        {
            get { return _isPrimaryKey; }
        }

        public bool IsIdentity
        {
            get { return _isIdentity; }
        }

        public bool IsRequired
        {
            get { return _isRequired; }
        }

        public int Length
        {
            get { return _length; }
        }

        public bool BusinessCanCreate
        {
            get { return _businessCanCreate; }
        }

        public bool BusinessCanDelete
        {
            get { return _businessCanDelete; }
        }

        public bool BusinessCanRead
        {
            get { return _businessCanRead; }
        }

        public bool BusinessCanSearch
        {
            get { return _businessCanSearch; }
        }

        public bool BusinessCanUpdate
        {
            get { return _businessCanUpdate; }
        }

        public string BusinessDataType
        {
            get { return _businessDataType; }
        }

        public string BusinessAddNamespace
        {
            get { return _businessAddNamespace; }
        }

        public bool DataAccessCanCreate
        {
            get { return _dataAccessCanCreate; }
        }

        public bool DataAccessCanDelete
        {
            get { return _dataAccessCanDelete; }
        }

        public bool DataAccessCanRead
        {
            get { return _dataAccessCanRead; }
        }

        public bool DataAccessCanSearch
        {
            get { return _dataAccessCanSearch; }
        }

        public bool DataAccessCanUpdate
        {
            get { return _dataAccessCanUpdate; }
        }

        public bool SearchIsRequired
        {
            get { return _searchIsRequired; }
        }

        #endregion
    }
}
