using System;
using System.Runtime.Serialization;

namespace Cylarel.Jabiru.DataSets
{
    public enum DataLocationSearchRequestSortBy : byte
    {
        None,

        Id,

        DataSetId,

        ParentDataLocationId,

        Name,

        RelativeLocation,

        Created,

        CreatedBy,

        LastModified,

        LastModifiedBy
    }

    public enum DataLocationSearchRequestSortDirection : byte
    {
        Ascending,

        Descending
    }

    /// <summary>
    /// Represents a Jabiru data location request instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataLocationSearchRequest") ]
    public class DataLocationSearchRequest
    {
        /// <summary>
        /// DataLocation Id property.
        /// </summary>
        private Guid? _id;

        /// <summary>
        /// DataLocation DataSetId property.
        /// </summary>
        private Guid _dataSetId;

        /// <summary>
        /// DataLocation ParentDataLocationId property.
        /// </summary>
        private Guid? _parentDataLocationId;

        /// <summary>
        /// DataLocation ParentDataLocationIdMatchEmpty property.
        /// </summary>
        private bool _parentDataLocationIdMatchEmpty;

        /// <summary>
        /// DataLocation Name property.
        /// </summary>
        private string _name;

        /// <summary>
        /// DataLocation NameMatchEmpty property.
        /// </summary>
        private bool _nameMatchEmpty;

        /// <summary>
        /// DataLocation RelativeLocation property.
        /// </summary>
        private string _relativeLocation;

        /// <summary>
        /// DataLocation RelativeLocationMatchEmpty property.
        /// </summary>
        private bool _relativeLocationMatchEmpty;

        /// <summary>
        /// DataLocation Created property.
        /// </summary>
        private DateTime? _created;

        /// <summary>
        /// DataLocation CreatedBy property.
        /// </summary>
        private string _createdBy;

        /// <summary>
        /// DataLocation LastModified property.
        /// </summary>
        private DateTime? _lastModified;

        /// <summary>
        /// DataLocation LastModifiedBy property.
        /// </summary>
        private string _lastModifiedBy;

        /// <summary>
        /// DataLocation SortBy property.
        /// </summary>
        private DataLocationSearchRequestSortBy _sortBy;

        /// <summary>
        /// DataLocation SortDirection property.
        /// </summary>
        private DataLocationSearchRequestSortDirection _sortDirection;

        /// <summary>
        /// DataLocation PageIndex property.
        /// </summary>
        private int _pageIndex;

        /// <summary>
        /// DataLocation PageSize property.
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
        /// Gets or sets the DataSetId property.
        /// </summary>
        [ DataMember(Name = "DataSetId") ]
        public Guid DataSetId
        {
            get { return this._dataSetId; }
            set { this._dataSetId = value; }
        }

        /// <summary>
        /// Gets or sets the ParentDataLocationId property.
        /// </summary>
        [ DataMember(Name = "ParentDataLocationId") ]
        public Guid? ParentDataLocationId
        {
            get { return this._parentDataLocationId; }
            set { this._parentDataLocationId = value; }
        }

        /// <summary>
        /// Gets or sets the ParentDataLocationIdMatchEmpty property.
        /// </summary>
        [ DataMember(Name = "ParentDataLocationIdMatchEmpty") ]
        public bool ParentDataLocationIdMatchEmpty
        {
            get { return this._parentDataLocationIdMatchEmpty; }
            set { this._parentDataLocationIdMatchEmpty = value; }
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
        /// Gets or sets the NameMatchEmpty property.
        /// </summary>
        [ DataMember(Name = "NameMatchEmpty") ]
        public bool NameMatchEmpty
        {
            get { return this._nameMatchEmpty; }
            set { this._nameMatchEmpty = value; }
        }

        /// <summary>
        /// Gets or sets the RelativeLocation property.
        /// </summary>
        [ DataMember(Name = "RelativeLocation") ]
        public string RelativeLocation
        {
            get { return this._relativeLocation; }
            set { this._relativeLocation = value; }
        }

        /// <summary>
        /// Gets or sets the RelativeLocationMatchEmpty property.
        /// </summary>
        [ DataMember(Name = "RelativeLocationMatchEmpty") ]
        public bool RelativeLocationMatchEmpty
        {
            get { return this._relativeLocationMatchEmpty; }
            set { this._relativeLocationMatchEmpty = value; }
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
        public DataLocationSearchRequestSortBy SortBy
        {
            get { return this._sortBy; }
            set { this._sortBy = value; }
        }

        /// <summary>
        /// Gets or sets the SortDirection property.
        /// </summary>
        [ DataMember(Name = "SortDirection") ]
        public DataLocationSearchRequestSortDirection SortDirection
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
    /// Represents a Jabiru data location request instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataLocationCreateRequest") ]
    public class DataLocationCreateRequest
    {
        /// <summary>
        /// DataLocation DataSetId property.
        /// </summary>
        private Guid _dataSetId;

        /// <summary>
        /// DataLocation ParentDataLocationId property.
        /// </summary>
        private Guid? _parentDataLocationId;

        /// <summary>
        /// DataLocation Name property.
        /// </summary>
        private string _name;

        /// <summary>
        /// DataLocation RelativeLocation property.
        /// </summary>
        private string _relativeLocation;

        /// <summary>
        /// Gets or sets the DataSetId property.
        /// </summary>
        [ DataMember(Name = "DataSetId") ]
        public Guid DataSetId
        {
            get { return this._dataSetId; }
            set { this._dataSetId = value; }
        }

        /// <summary>
        /// Gets or sets the ParentDataLocationId property.
        /// </summary>
        [ DataMember(Name = "ParentDataLocationId") ]
        public Guid? ParentDataLocationId
        {
            get { return this._parentDataLocationId; }
            set { this._parentDataLocationId = value; }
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
        /// Gets or sets the RelativeLocation property.
        /// </summary>
        [ DataMember(Name = "RelativeLocation") ]
        public string RelativeLocation
        {
            get { return this._relativeLocation; }
            set { this._relativeLocation = value; }
        }
    }

    /// <summary>
    /// Represents a Jabiru data location instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataLocationUpdateRequest") ]
    [ KnownType(typeof (DataLocation)) ]
    public class DataLocationUpdateRequest
    {
        /// <summary>
        /// DataLocation Id property.
        /// </summary>
        private Guid _id;

        /// <summary>
        /// DataLocation ParentDataLocationId property.
        /// </summary>
        private Guid? _parentDataLocationId;

        /// <summary>
        /// DataLocation Name property.
        /// </summary>
        private string _name;

        /// <summary>
        /// DataLocation RelativeLocation property.
        /// </summary>
        private string _relativeLocation;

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
        /// Gets or sets the ParentDataLocationId property.
        /// </summary>
        [ DataMember(Name = "ParentDataLocationId") ]
        public Guid? ParentDataLocationId
        {
            get { return this._parentDataLocationId; }
            set { this._parentDataLocationId = value; }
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
        /// Gets or sets the RelativeLocation property.
        /// </summary>
        [ DataMember(Name = "RelativeLocation") ]
        public string RelativeLocation
        {
            get { return this._relativeLocation; }
            set { this._relativeLocation = value; }
        }
    }

    /// <summary>
    /// Represents a Jabiru data location instance.
    /// </summary>
    [ Serializable ]
    [ DataContract(Name = "DataLocation") ]
    public class DataLocation : DataLocationUpdateRequest
    {
        /// <summary>
        /// DataLocation DataSetId property.
        /// </summary>
        private Guid _dataSetId;

        /// <summary>
        /// DataLocation Created property.
        /// </summary>
        private DateTime _created;

        /// <summary>
        /// DataLocation CreatedBy property.
        /// </summary>
        private string _createdBy;

        /// <summary>
        /// DataLocation LastModified property.
        /// </summary>
        private DateTime _lastModified;

        /// <summary>
        /// DataLocation LastModifiedBy property.
        /// </summary>
        private string _lastModifiedBy;

        /// <summary>
        /// DataLocation CanWrite property.
        /// </summary>
        private bool _canWrite;

        /// <summary>
        /// DataLocation CanDelete property.
        /// </summary>
        private bool _canDelete;

        /// <summary>
        /// DataLocation DataAccessCanRead property.
        /// </summary>
        private bool _dataAccessCanRead;

        /// <summary>
        /// DataLocation DataAccessCanWrite property.
        /// </summary>
        private bool _dataAccessCanWrite;

        /// <summary>
        /// DataLocation DataAccessCanDelete property.
        /// </summary>
        private bool _dataAccessCanDelete;

        /// <summary>
        /// Gets or sets the DataSetId property.
        /// </summary>
        [ DataMember(Name = "DataSetId") ]
        public Guid DataSetId
        {
            get { return this._dataSetId; }
            set { this._dataSetId = value; }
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
