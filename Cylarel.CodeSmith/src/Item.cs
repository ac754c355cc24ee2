/*
 * Builds one entity description from an XML item element: its naming attributes, its Field
 * children, two lists of Reference children and its own permission flags. The constructor walks
 * the element once in a fixed order. It creates a Field or Reference for each matching child and
 * appends it, so list order follows document order. Every child is read with the same namespace
 * manager, which must map the dn prefix used in the child paths.
 */
namespace Cylarel.CodeSmith
{
    #region Using Directives

    using System.Collections;
    using System.Xml;

    #endregion

    public class Item
    {
        #region Fields

        /// <summary>
        /// Item-level permission flags, separate from each Field's flags of the same names; nothing
        /// here derives one from the other.
        /// </summary>
        private readonly bool _businessCanCreate;
        private readonly bool _businessCanDelete;
        private readonly bool _businessCanRead;
        private readonly bool _businessCanSearch;
        private readonly bool _businessCanUpdate;
        /// <summary>
        /// The list references are readonly, but the lists themselves are not. The properties hand
        /// out these same instances, so any caller that adds or removes entries changes what every
        /// other reader of this item sees.
        /// </summary>
        private readonly ArrayList _binaryReferences = new ArrayList();
        private readonly bool _dataAccessCanCreate;
        private readonly bool _dataAccessCanDelete;
        private readonly bool _dataAccessCanRead;
        private readonly bool _dataAccessCanSearch;
        private readonly bool _dataAccessCanUpdate;
        private readonly ArrayList _fields = new ArrayList();
        private readonly string _name;
        private readonly string _pluralName;
        private readonly ArrayList _projectReferences = new ArrayList();
        private readonly string _singularName;
        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Internal, so items are created only inside this assembly. Name, SingularName and
        /// PluralName are mandatory: a missing attribute makes SelectSingleNode return null, and
        /// the Value read then throws.
        /// </summary>
        internal Item(XmlNode node, XmlNamespaceManager nsmanager)
        {
            _name = node.SelectSingleNode("@Name", nsmanager).Value;
            _singularName = node.SelectSingleNode("@SingularName", nsmanager).Value;
            _pluralName = node.SelectSingleNode("@PluralName", nsmanager).Value;

            // The paths use the dn prefix, and SelectNodes throws an XPathException if nsmanager
            // has no mapping for it. An item with no Fields element yields an empty node list
            // rather than null, so the loop simply does nothing.
            XmlNodeList fieldNodes = node.SelectNodes("dn:Fields/dn:Field", nsmanager);

            foreach (XmlNode fieldNode in fieldNodes)
            {
                // A failure while building any field, such as a missing Name attribute, propagates
                // out of this constructor, and no Item is produced.
                Field field = new Field(fieldNode, nsmanager);
                _fields.Add(field);
            }

            // Binary and project references share the Reference type and differ only in the child
            // path they are read from. The binary list never holds project references, and the
            // project list never holds binary ones.
            XmlNodeList binaryReferenceNodes = node.SelectNodes("dn:BinaryReferences/dn:BinaryReference", nsmanager);

            foreach (XmlNode binaryReferenceNode in binaryReferenceNodes)
            {
                Reference binaryReference = new Reference(binaryReferenceNode, nsmanager);
                _binaryReferences.Add(binaryReference);
            }

            XmlNodeList projectReferenceNodes = node.SelectNodes("dn:ProjectReferences/dn:ProjectReference", nsmanager);

            foreach (XmlNode projectReferenceNode in projectReferenceNodes)
            {
                Reference projectReference = new Reference(projectReferenceNode, nsmanager);
                _projectReferences.Add(projectReference);
            }

            // The flags are read after the child collections. No step depends on that order,
            // because nothing in the constructor reads them back.
            _businessCanCreate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanCreate", nsmanager), true);
            _businessCanDelete = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanDelete", nsmanager), true);
            _businessCanRead = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanRead", nsmanager), true);
            _businessCanSearch = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanSearch", nsmanager), true);
            _businessCanUpdate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@BusinessCanUpdate", nsmanager), true);
            _dataAccessCanCreate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanCreate", nsmanager), true);
            _dataAccessCanDelete = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanDelete", nsmanager), true);
            _dataAccessCanRead = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanRead", nsmanager), true);
            _dataAccessCanSearch = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanSearch", nsmanager), true);
            _dataAccessCanUpdate = ConfigurationHelper.GetOptionalBooleanValue(node.SelectSingleNode("@DataAccessCanUpdate", nsmanager), true);
        }

        #endregion

        #region Public Properties

        public string Name
        {
            get { return _name; }
        }

        public string SingularName
        {
            get { return _singularName; }
        }

        public string PluralName
        {
            get { return _pluralName; }
        }

        /// <summary>
        /// Returns the live list of Field objects. Its entries are typed object, so callers cast
        /// each one to Field.
        /// </summary>
        public ArrayList Fields
        {
            get { return _fields; }
        }

        public ArrayList BinaryReferences
        {
            get { return _binaryReferences; }
        }

        public ArrayList ProjectReferences
        {
            get { return _projectReferences; }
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

        #endregion
    }
}
