using System;
using System.Runtime.Serialization;
using Cylarel.Jabiru.Services.Common;

namespace Cylarel.Jabiru.DataSets
{
    /// <summary>
    /// Represents a Jabiru data adapter request instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataAdapterCreateRequest") ]
    public class DataAdapterCreateRequest
    {
        /// <summary>
        /// DataAdapter Name property.
        /// </summary>
        private string _name;

        /// <summary>
        /// DataAdapter Description property.
        /// </summary>
        private string _description;

        /// <summary>
        /// DataAdapter TypeName property.
        /// </summary>
        private string _typeName;

        /// <summary>
        /// DataAdapter Sha1Checksum property.
        /// </summary>
        private byte[] _sha1Checksum;

        /// <summary>
        /// DataAdapter Settings property.
        /// </summary>
        private SettingsList _settings;

        /// <summary>
        /// DataAdapter Active property.
        /// </summary>
        private bool _active;

        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        [ DataMember(Name = "Name") ]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Gets or sets the Description property.
        /// </summary>
        [ DataMember(Name = "Description") ]
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// Gets or sets the TypeName property.
        /// </summary>
        [ DataMember(Name = "TypeName") ]
        public string TypeName
        {
            get { return this._typeName; }
            set { this._typeName = value; }
        }

        /// <summary>
        /// Gets or sets the Sha1Checksum property.
        /// </summary>
        [ DataMember(Name = "Sha1Checksum") ]
        public byte[] Sha1Checksum
        {
            get { return this._sha1Checksum; }
            set { this._sha1Checksum = value; }
        }

        /// <summary>
        /// Gets or sets the Settings property.
        /// </summary>
        [ DataMember(Name = "Settings") ]
        public SettingsList Settings
        {
            get { return this._settings; }
            set { this._settings = value; }
        }

        /// <summary>
        /// Gets or sets the Active property.
        /// </summary>
        [ DataMember(Name = "Active") ]
        public bool Active
        {
            get { return this._active; }
            set { this._active = value; }
        }
    }

    /// <summary>
    /// Represents a Jabiru data set request instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataSetCreateRequest") ]
    public class DataSetCreateRequest
    {
        /// <summary>
        /// DataSet DataAdapterId property.
        /// </summary>
        private Guid _dataAdapterId;

        /// <summary>
        /// DataSet ConnectionSettings property.
        /// </summary>
        private SettingsList _connectionSettings;

        /// <summary>
        /// Gets or sets the DataAdapterId property.
        /// </summary>
        [ DataMember(Name = "DataAdapterId") ]
        public Guid DataAdapterId
        {
            get { return this._dataAdapterId; }
            set { this._dataAdapterId = value; }
        }

        /// <summary>
        /// Gets or sets the ConnectionSettings property.
        /// </summary>
        [ DataMember(Name = "ConnectionSettings") ]
        public SettingsList ConnectionSettings
        {
            get { return this._connectionSettings; }
            set { this._connectionSettings = value; }
        }
    }

    public enum DataAdapterSearchRequestSortBy : byte
    {
        None,

        Id,

        Name,

        TypeName,

        Sha1Checksum,

        Settings,

        Active,

        Created,

        CreatedBy,

        LastModified,

        LastModifiedBy
    }

    public enum DataAdapterSearchRequestSortDirection : byte
    {
        Ascending,

        Descending
    }

    /// <summary>
    /// Represents a Jabiru data adapter request instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataAdapterSearchRequest") ]
    public class DataAdapterSearchRequest
    {
        /// <summary>
        /// DataAdapter Id property.
        /// </summary>
        private Guid? _id;

        /// <summary>
        /// DataAdapter Name property.
        /// </summary>
        private string _name;

        /// <summary>
        /// DataAdapter TypeName property.
        /// </summary>
        private string _typeName;

        /// <summary>
        /// DataAdapter Sha1Checksum property.
        /// </summary>
        private byte[] _sha1Checksum;

        /// <summary>
        /// DataAdapter Settings property.
        /// </summary>
        private SettingsList _settings;

        /// <summary>
        /// DataAdapter SettingsMatchEmpty property.
        /// </summary>
        private bool _settingsMatchEmpty;

        /// <summary>
        /// DataAdapter Active property.
        /// </summary>
        private bool? _active;

        /// <summary>
        /// DataAdapter Created property.
        /// </summary>
        private DateTime? _created;

        /// <summary>
        /// DataAdapter CreatedBy property.
        /// </summary>
        private string _createdBy;

        /// <summary>
        /// DataAdapter LastModified property.
        /// </summary>
        private DateTime? _lastModified;

        /// <summary>
        /// DataAdapter LastModifiedBy property.
        /// </summary>
        private string _lastModifiedBy;

        /// <summary>
        /// DataAdapter SortBy property.
        /// </summary>
        private DataAdapterSearchRequestSortBy _sortBy;

        /// <summary>
        /// DataAdapter SortDirection property.
        /// </summary>
        private DataAdapterSearchRequestSortDirection _sortDirection;

        /// <summary>
        /// DataAdapter PageIndex property.
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// DataAdapter PageSize property.
        /// </summary>
        private int _pageSize;

        /// <summary>
        /// Gets or sets the Id property.
        /// </summary>
        [ DataMember(Name = "Id") ]
        public Guid? Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        [ DataMember(Name = "Name") ]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Gets or sets the TypeName property.
        /// </summary>
        [ DataMember(Name = "TypeName") ]
        public string TypeName
        {
            get { return this._typeName; }
            set { this._typeName = value; }
        }

        /// <summary>
        /// Gets or sets the Sha1Checksum property.
        /// </summary>
        [ DataMember(Name = "Sha1Checksum") ]
        public byte[] Sha1Checksum
        {
            get { return this._sha1Checksum; }
            set { this._sha1Checksum = value; }
        }

        /// <summary>
        /// Gets or sets the Settings property.
        /// </summary>
        [ DataMember(Name = "Settings") ]
        public SettingsList Settings
        {
            get { return this._settings; }
            set { this._settings = value; }
        }

        /// <summary>
        /// Gets or sets the SettingsMatchEmpty property.
        /// </summary>
        [ DataMember(Name = "SettingsMatchEmpty") ]
        public bool SettingsMatchEmpty
        {
            get { return this._settingsMatchEmpty; }
            set { this._settingsMatchEmpty = value; }
        }

        /// <summary>
        /// Gets or sets the Active property.
        /// </summary>
        [ DataMember(Name = "Active") ]
        public bool? Active
        {
            get { return this._active; }
            set { this._active = value; }
        }

        /// <summary>
        /// Gets or sets the Created property.
        /// </summary>
        [ DataMember(Name = "Created") ]
        public DateTime? Created
        {
            get { return this._created; }
            set { this._created = value; }
        }

        /// <summary>
        /// Gets or sets the CreatedBy property.
        /// </summary>
        [ DataMember(Name = "CreatedBy") ]
        public string CreatedBy
        {
            get { return this._createdBy; }
            set { this._createdBy = value; }
        }

        /// <summary>
        /// Gets or sets the LastModified property.
        /// </summary>
        [ DataMember(Name = "LastModified") ]
        public DateTime? LastModified
        {
            get { return this._lastModified; }
            set { this._lastModified = value; }
        }

        /// <summary>
        /// Gets or sets the LastModifiedBy property.
        /// </summary>
        [ DataMember(Name = "LastModifiedBy") ]
        public string LastModifiedBy
        {
            get { return this._lastModifiedBy; }
            set { this._lastModifiedBy = value; }
        }

        /// <summary>
        /// Gets or sets the SortBy property.
        /// </summary>
        [ DataMember(Name = "SortBy") ]
        public DataAdapterSearchRequestSortBy SortBy
        {
            get { return this._sortBy; }
            set { this._sortBy = value; }
        }

        /// <summary>
        /// Gets or sets the SortDirection property.
        /// </summary>
        [ DataMember(Name = "SortDirection") ]
        public DataAdapterSearchRequestSortDirection SortDirection
        {
            get { return this._sortDirection; }
            set { this._sortDirection = value; }
        }

        /// <summary>
        /// Gets or sets the PageIndex property.
        /// </summary>
        [ DataMember(Name = "PageIndex") ]
        public int PageIndex
        {
            get { return this._pageIndex; }
            set { this._pageIndex = value; }
        }

        /// <summary>
        /// Gets or sets the PageSize property.
        /// </summary>
        [ DataMember(Name = "PageSize") ]
        public int PageSize
        {
            get { return this._pageSize; }
            set { this._pageSize = value; }
        }
    }

    public enum DataSetSearchRequestSortBy : byte
    {
        None,

        Id,

        DataAdapterId,

        ConnectionSettings,

        Created,

        CreatedBy,

        LastModified,

        LastModifiedBy
    }

    public enum DataSetSearchRequestSortDirection : byte
    {
        Ascending,

        Descending
    }

    /// <summary>
    /// Represents a Jabiru data set request instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataSetSearchRequest") ]
    public class DataSetSearchRequest
    {
        /// <summary>
        /// DataSet Id property.
        /// </summary>
        private Guid? _id;

        /// <summary>
        /// DataSet DataAdapterId property.
        /// </summary>
        private Guid? _dataAdapterId;

        /// <summary>
        /// DataSet ConnectionSettings property.
        /// </summary>
        private SettingsList _connectionSettings;

        /// <summary>
        /// DataSet Created property.
        /// </summary>
        private DateTime? _created;

        /// <summary>
        /// DataSet CreatedBy property.
        /// </summary>
        private string _createdBy;

        /// <summary>
        /// DataSet LastModified property.
        /// </summary>
        private DateTime? _lastModified;

        /// <summary>
        /// DataSet LastModifiedBy property.
        /// </summary>
        private string _lastModifiedBy;

        /// <summary>
        /// DataSet SortBy property.
        /// </summary>
        private DataSetSearchRequestSortBy _sortBy;

        /// <summary>
        /// DataSet SortDirection property.
        /// </summary>
        private DataSetSearchRequestSortDirection _sortDirection;

        /// <summary>
        /// DataSet PageIndex property.
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// DataSet PageSize property.
        /// </summary>
        private int _pageSize;

        /// <summary>
        /// Gets or sets the Id property.
        /// </summary>
        [ DataMember(Name = "Id") ]
        public Guid? Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Gets or sets the DataAdapterId property.
        /// </summary>
        [ DataMember(Name = "DataAdapterId") ]
        public Guid? DataAdapterId
        {
            get { return this._dataAdapterId; }
            set { this._dataAdapterId = value; }
        }

        /// <summary>
        /// Gets or sets the ConnectionSettings property.
        /// </summary>
        [ DataMember(Name = "ConnectionSettings") ]
        public SettingsList ConnectionSettings
        {
            get { return this._connectionSettings; }
            set { this._connectionSettings = value; }
        }

        /// <summary>
        /// Gets or sets the Created property.
        /// </summary>
        [ DataMember(Name = "Created") ]
        public DateTime? Created
        {
            get { return this._created; }
            set { this._created = value; }
        }

        /// <summary>
        /// Gets or sets the CreatedBy property.
        /// </summary>
        [ DataMember(Name = "CreatedBy") ]
        public string CreatedBy
        {
            get { return this._createdBy; }
            set { this._createdBy = value; }
        }

        /// <summary>
        /// Gets or sets the LastModified property.
        /// </summary>
        [ DataMember(Name = "LastModified") ]
        public DateTime? LastModified
        {
            get { return this._lastModified; }
            set { this._lastModified = value; }
        }

        /// <summary>
        /// Gets or sets the LastModifiedBy property.
        /// </summary>
        [ DataMember(Name = "LastModifiedBy") ]
        public string LastModifiedBy
        {
            get { return this._lastModifiedBy; }
            set { this._lastModifiedBy = value; }
        }

        /// <summary>
        /// Gets or sets the SortBy property.
        /// </summary>
        [ DataMember(Name = "SortBy") ]
        public DataSetSearchRequestSortBy SortBy
        {
            get { return this._sortBy; }
            set { this._sortBy = value; }
        }

        /// <summary>
        /// Gets or sets the SortDirection property.
        /// </summary>
        [ DataMember(Name = "SortDirection") ]
        public DataSetSearchRequestSortDirection SortDirection
        {
            get { return this._sortDirection; }
            set { this._sortDirection = value; }
        }

        /// <summary>
        /// Gets or sets the PageIndex property.
        /// </summary>
        [ DataMember(Name = "PageIndex") ]
        public int PageIndex
        {
            get { return this._pageIndex; }
            set { this._pageIndex = value; }
        }

        /// <summary>
        /// Gets or sets the PageSize property.
        /// </summary>
        [ DataMember(Name = "PageSize") ]
        public int PageSize
        {
            get { return this._pageSize; }
            set { this._pageSize = value; }
        }
    }

    /// <summary>
    /// Represents a Jabiru data adapter instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataAdapterUpdateRequest") ]
    [ KnownType(typeof (DataAdapter)) ]
    public class DataAdapterUpdateRequest
    {
        /// <summary>
        /// DataAdapter Id property.
        /// </summary>
        private Guid _id;

        /// <summary>
        /// DataAdapter Name property.
        /// </summary>
        private string _name;

        /// <summary>
        /// DataAdapter Description property.
        /// </summary>
        private string _description;

        /// <summary>
        /// DataAdapter TypeName property.
        /// </summary>
        private string _typeName;

        /// <summary>
        /// DataAdapter Sha1Checksum property.
        /// </summary>
        private byte[] _sha1Checksum;

        /// <summary>
        /// DataAdapter Settings property.
        /// </summary>
        private SettingsList _settings;

        /// <summary>
        /// DataAdapter Active property.
        /// </summary>
        private bool _active;

        /// <summary>
        /// Gets or sets the Id property.
        /// </summary>
        [ DataMember(Name = "Id") ]
        public Guid Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Gets or sets the Name property.
        /// </summary>
        [ DataMember(Name = "Name") ]
        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// Gets or sets the Description property.
        /// </summary>
        [ DataMember(Name = "Description") ]
        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// Gets or sets the TypeName property.
        /// </summary>
        [ DataMember(Name = "TypeName") ]
        public string TypeName
        {
            get { return this._typeName; }
            set { this._typeName = value; }
        }

        /// <summary>
        /// Gets or sets the Sha1Checksum property.
        /// </summary>
        [ DataMember(Name = "Sha1Checksum") ]
        public byte[] Sha1Checksum
        {
            get { return this._sha1Checksum; }
            set { this._sha1Checksum = value; }
        }

        /// <summary>
        /// Gets or sets the Settings property.
        /// </summary>
        [ DataMember(Name = "Settings") ]
        public SettingsList Settings
        {
            get { return this._settings; }
            set { this._settings = value; }
        }

        /// <summary>
        /// Gets or sets the Active property.
        /// </summary>
        [ DataMember(Name = "Active") ]
        public bool Active
        {
            get { return this._active; }
            set { this._active = value; }
        }
    }

    /// <summary>
    /// Represents a Jabiru data set instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataSetUpdateRequest") ]
    [ KnownType(typeof (DataSet)) ]
    public class DataSetUpdateRequest
    {
        /// <summary>
        /// DataSet Id property.
        /// </summary>
        private Guid _id;

        /// <summary>
        /// DataSet DataAdapterId property.
        /// </summary>
        private Guid _dataAdapterId;

        /// <summary>
        /// DataSet ConnectionSettings property.
        /// </summary>
        private SettingsList _connectionSettings;

        /// <summary>
        /// Gets or sets the Id property.
        /// </summary>
        [ DataMember(Name = "Id") ]
        public Guid Id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Gets or sets the DataAdapterId property.
        /// </summary>
        [ DataMember(Name = "DataAdapterId") ]
        public Guid DataAdapterId
        {
            get { return this._dataAdapterId; }
            set { this._dataAdapterId = value; }
        }

        /// <summary>
        /// Gets or sets the ConnectionSettings property.
        /// </summary>
        [ DataMember(Name = "ConnectionSettings") ]
        public SettingsList ConnectionSettings
        {
            get { return this._connectionSettings; }
            set { this._connectionSettings = value; }
        }
    }

    /// <summary>
    /// Represents a Jabiru data set instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataSet") ]
    public class DataSet : DataSetUpdateRequest
    {
        /// <summary>
        /// DataSet SecurityPolicyId property.
        /// </summary>
        private Guid _securityPolicyId;

        /// <summary>
        /// DataSet DataAccessSecurityPolicyId property.
        /// </summary>
        private Guid _dataAccessSecurityPolicyId;

        /// <summary>
        /// DataSet Created property.
        /// </summary>
        private DateTime _created;

        /// <summary>
        /// DataSet CreatedBy property.
        /// </summary>
        private string _createdBy;

        /// <summary>
        /// DataSet LastModified property.
        /// </summary>
        private DateTime _lastModified;

        /// <summary>
        /// DataSet LastModifiedBy property.
        /// </summary>
        private string _lastModifiedBy;

        /// <summary>
        /// DataSet CanWrite property.
        /// </summary>
        private bool _canWrite;

        /// <summary>
        /// DataSet CanDelete property.
        /// </summary>
        private bool _canDelete;

        /// <summary>
        /// DataSet DataAccessCanRead property.
        /// </summary>
        private bool _dataAccessCanRead;

        /// <summary>
        /// DataSet DataAccessCanWrite property.
        /// </summary>
        private bool _dataAccessCanWrite;

        /// <summary>
        /// DataSet DataAccessCanDelete property.
        /// </summary>
        private bool _dataAccessCanDelete;

        /// <summary>
        /// Gets or sets the SecurityPolicyId property.
        /// </summary>
        [ DataMember(Name = "SecurityPolicyId") ]
        public Guid SecurityPolicyId
        {
            get { return this._securityPolicyId; }
            set { this._securityPolicyId = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessSecurityPolicyId property.
        /// </summary>
        [ DataMember(Name = "DataAccessSecurityPolicyId") ]
        public Guid DataAccessSecurityPolicyId
        {
            get { return this._dataAccessSecurityPolicyId; }
            set { this._dataAccessSecurityPolicyId = value; }
        }

        /// <summary>
        /// Gets or sets the Created property.
        /// </summary>
        [ DataMember(Name = "Created") ]
        public DateTime Created
        {
            get { return this._created; }
            set { this._created = value; }
        }

        /// <summary>
        /// Gets or sets the CreatedBy property.
        /// </summary>
        [ DataMember(Name = "CreatedBy") ]
        public string CreatedBy
        {
            get { return this._createdBy; }
            set { this._createdBy = value; }
        }

        /// <summary>
        /// Gets or sets the LastModified property.
        /// </summary>
        [ DataMember(Name = "LastModified") ]
        public DateTime LastModified
        {
            get { return this._lastModified; }
            set { this._lastModified = value; }
        }

        /// <summary>
        /// Gets or sets the LastModifiedBy property.
        /// </summary>
        [ DataMember(Name = "LastModifiedBy") ]
        public string LastModifiedBy
        {
            get { return this._lastModifiedBy; }
            set { this._lastModifiedBy = value; }
        }

        /// <summary>
        /// Gets or sets the CanWrite property.
        /// </summary>
        [ DataMember(Name = "CanWrite") ]
        public bool CanWrite
        {
            get { return this._canWrite; }
            set { this._canWrite = value; }
        }

        /// <summary>
        /// Gets or sets the CanDelete property.
        /// </summary>
        [ DataMember(Name = "CanDelete") ]
        public bool CanDelete
        {
            get { return this._canDelete; }
            set { this._canDelete = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessCanRead property.
        /// </summary>
        [ DataMember(Name = "DataAccessCanRead") ]
        public bool DataAccessCanRead
        {
            get { return this._dataAccessCanRead; }
            set { this._dataAccessCanRead = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessCanWrite property.
        /// </summary>
        [ DataMember(Name = "DataAccessCanWrite") ]
        public bool DataAccessCanWrite
        {
            get { return this._dataAccessCanWrite; }
            set { this._dataAccessCanWrite = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessCanDelete property.
        /// </summary>
        [ DataMember(Name = "DataAccessCanDelete") ]
        public bool DataAccessCanDelete
        {
            get { return this._dataAccessCanDelete; }
            set { this._dataAccessCanDelete = value; }
        }
    }

    /// <summary>
    /// Represents a Jabiru data adapter instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataAdapter") ]
    public class DataAdapter : DataAdapterUpdateRequest
    {
        /// <summary>
        /// DataAdapter SecurityPolicyId property.
        /// </summary>
        private Guid _securityPolicyId;

        /// <summary>
        /// DataAdapter DataAccessSecurityPolicyId property.
        /// </summary>
        private Guid _dataAccessSecurityPolicyId;

        /// <summary>
        /// DataAdapter Created property.
        /// </summary>
        private DateTime _created;

        /// <summary>
        /// DataAdapter CreatedBy property.
        /// </summary>
        private string _createdBy;

        /// <summary>
        /// DataAdapter LastModified property.
        /// </summary>
        private DateTime _lastModified;

        /// <summary>
        /// DataAdapter LastModifiedBy property.
        /// </summary>
        private string _lastModifiedBy;

        /// <summary>
        /// DataAdapter CanWrite property.
        /// </summary>
        private bool _canWrite;

        /// <summary>
        /// DataAdapter CanDelete property.
        /// </summary>
        private bool _canDelete;

        /// <summary>
        /// DataAdapter DataAccessCanRead property.
        /// </summary>
        private bool _dataAccessCanRead;

        /// <summary>
        /// DataAdapter DataAccessCanWrite property.
        /// </summary>
        private bool _dataAccessCanWrite;

        /// <summary>
        /// DataAdapter DataAccessCanDelete property.
        /// </summary>
        private bool _dataAccessCanDelete;

        /// <summary>
        /// Gets or sets the SecurityPolicyId property.
        /// </summary>
        [ DataMember(Name = "SecurityPolicyId") ]
        public Guid SecurityPolicyId
        {
            get { return this._securityPolicyId; }
            set { this._securityPolicyId = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessSecurityPolicyId property.
        /// </summary>
        [ DataMember(Name = "DataAccessSecurityPolicyId") ]
        public Guid DataAccessSecurityPolicyId
        {
            get { return this._dataAccessSecurityPolicyId; }
            set { this._dataAccessSecurityPolicyId = value; }
        }

        /// <summary>
        /// Gets or sets the Created property.
        /// </summary>
        [ DataMember(Name = "Created") ]
        public DateTime Created
        {
            get { return this._created; }
            set { this._created = value; }
        }

        /// <summary>
        /// Gets or sets the CreatedBy property.
        /// </summary>
        [ DataMember(Name = "CreatedBy") ]
        public string CreatedBy
        {
            get { return this._createdBy; }
            set { this._createdBy = value; }
        }

        /// <summary>
        /// Gets or sets the LastModified property.
        /// </summary>
        [ DataMember(Name = "LastModified") ]
        public DateTime LastModified
        {
            get { return this._lastModified; }
            set { this._lastModified = value; }
        }

        /// <summary>
        /// Gets or sets the LastModifiedBy property.
        /// </summary>
        [ DataMember(Name = "LastModifiedBy") ]
        public string LastModifiedBy
        {
            get { return this._lastModifiedBy; }
            set { this._lastModifiedBy = value; }
        }

        /// <summary>
        /// Gets or sets the CanWrite property.
        /// </summary>
        [ DataMember(Name = "CanWrite") ]
        public bool CanWrite
        {
            get { return this._canWrite; }
            set { this._canWrite = value; }
        }

        /// <summary>
        /// Gets or sets the CanDelete property.
        /// </summary>
        [ DataMember(Name = "CanDelete") ]
        public bool CanDelete
        {
            get { return this._canDelete; }
            set { this._canDelete = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessCanRead property.
        /// </summary>
        [ DataMember(Name = "DataAccessCanRead") ]
        public bool DataAccessCanRead
        {
            get { return this._dataAccessCanRead; }
            set { this._dataAccessCanRead = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessCanWrite property.
        /// </summary>
        [ DataMember(Name = "DataAccessCanWrite") ]
        public bool DataAccessCanWrite
        {
            get { return this._dataAccessCanWrite; }
            set { this._dataAccessCanWrite = value; }
        }

        /// <summary>
        /// Gets or sets the DataAccessCanDelete property.
        /// </summary>
        [ DataMember(Name = "DataAccessCanDelete") ]
        public bool DataAccessCanDelete
        {
            get { return this._dataAccessCanDelete; }
            set { this._dataAccessCanDelete = value; }
        }
    }
}
