/*
 * Declares a transfer service contract and the request and response messages it exchanges, exposed
 * to both WCF and ASMX clients through paired attributes on the interface and on every operation.
 * Item and adapter uploads start with a request operation whose response carries a TransferId, a
 * maximum segment size and a segment count. UploadSegment, DownloadSegment, CommitTransfer and
 * CancelTransfer all take that kind of TransferId. Downloads follow the same shape, with
 * DownloadSegment returning each segment's bytes. Every item request type carries DataSetId,
 * IdentificationSettings, RelativeLocation and SubscriptionId, while adapters are identified by a
 * Guid, nullable on upload.
 */
namespace Cylarel.Jabiru.Transfer {
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    
    
    /// <summary>
    /// Both attributes give the contract the same name and XML namespace, so the WCF and ASMX
    /// descriptions of it agree; changing one without the other would make the two kinds of client
    /// see different contracts. ConformsTo asks ASMX to hold the service to WS-I Basic Profile 1.1.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.cylarel.com/Cylarel.Jabiru.Transfer/2007/05", Name="TransferService")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TransferService", Namespace="http://www.cylarel.com/Cylarel.Jabiru.Transfer/2007/05", ConformsTo=System.Web.Services.WsiProfiles.BasicProfile1_1)]
    public interface ITransferService {
        
        /// <summary>
        /// Each operation carries OperationContract for WCF and WebMethod for ASMX. The two
        /// FaultContract entries declare SecurityFault and ValidationFault as typed faults, so WCF
        /// clients can catch them as FaultException of that detail type. The response's TransferId
        /// is the same kind of key that UploadSegment, CommitTransfer and CancelTransfer take.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        RequestUploadResponse RequestItemUpload(ItemUploadRequest request);
        
        /// <summary>
        /// Adapter uploads return the same RequestUploadResponse as item uploads, so both continue
        /// through the same segment, commit and cancel operations, which take only a TransferId and
        /// cannot tell the two kinds of upload apart by their parameters.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        RequestUploadResponse RequestAdapterUpload(AdapterUploadRequest request);
        
        /// <summary>
        /// IsOneWay means the caller gets no reply, so neither a result nor a fault comes back, and
        /// the operation must return void. WCF rejects a FaultContract on a one-way operation when
        /// the contract is loaded, so none can be added here. A client learns nothing from this
        /// call about whether a given segment was accepted.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        [System.Web.Services.WebMethodAttribute()]
        void UploadSegment(UploadSegmentRequest request);
        
        /// <summary>
        /// Unlike UploadSegment this void operation is request-reply, so the caller waits for the
        /// service to finish and can receive the declared faults.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        void UploadItemMetadata(UploadItemMetadataRequest request);
        
        /// <summary>
        /// DeleteItem addresses the item with the same four locating members as the other item
        /// requests rather than with a TransferId.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        void DeleteItem(DeleteItemRequest request);
        
        /// <summary>
        /// The response carries Metadata and Sha1Checksum, which the adapter download response
        /// lacks, so an item download gives the client a checksum alongside the size and segment
        /// figures.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        RequestItemDownloadResponse RequestItemDownload(ItemDownloadRequest request);
        
        /// <summary>
        /// This operation takes a bare Guid where the others take a request object. WCF names the
        /// message part after the parameter, so renaming dataAdapterId changes the wire contract
        /// for existing clients.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        RequestAdapterDownloadResponse RequestAdapterDownload(System.Guid dataAdapterId);
        
        /// <summary>
        /// Segment bytes come back as the reply, so each DownloadSegment is request-reply while the
        /// matching upload is one-way. With a text XML encoding a byte array travels as base64,
        /// which grows it by a third: 3,000 bytes become 4,000 characters.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        byte[] DownloadSegment(DownloadSegmentRequest request);
        
        /// <summary>
        /// Returns the metadata as a SettingsList, the same type that
        /// UploadItemMetadataRequest.Metadata carries in the other direction.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        Cylarel.Jabiru.Services.Common.SettingsList DownloadItemMetadata(DownloadItemMetadataRequest request);
        
        /// <summary>
        /// CommitTransfer is request-reply and declares faults, so the caller can see failures here
        /// that the one-way UploadSegment calls had no way to report.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute()]
        [System.Web.Services.WebMethodAttribute()]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.SecurityFault))]
        [System.ServiceModel.FaultContractAttribute(typeof(Cylarel.Jabiru.Services.Common.ValidationFault))]
        void CommitTransfer(System.Guid transferId);
        
        /// <summary>
        /// CancelTransfer is one-way like UploadSegment, so it returns nothing and can neither
        /// declare nor deliver faults.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true)]
        [System.Web.Services.WebMethodAttribute()]
        void CancelTransfer(System.Guid transferId);
    }
    
    /// <summary>
    /// Every message type carries both Serializable and DataContract. DataContractSerializer uses
    /// only the members marked DataMember, here the public properties, and since none sets Name the
    /// XML element names are the property names; renaming a property changes the wire format.
    /// Serializable serves formatters that work on the private fields instead.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class DeleteItemRequest : object {
        
        /// <summary>
        /// The backing fields are what Serializable formatters store, so renaming one changes that
        /// format even though the data contract is unaffected.
        /// </summary>
        private System.Guid _dataSetIdField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _identificationSettingsField;
        
        private string _relativeLocationField;
        
        /// <summary>
        /// Nullable so a request can leave the subscription out; DataSetId, a plain Guid, has no
        /// such absent state.
        /// </summary>
        private System.Nullable<System.Guid> _subscriptionIdField;
        
        /// <summary>
        /// None of the DataMember attributes sets IsRequired, so an element missing from an
        /// incoming message leaves the member at its default value instead of failing
        /// deserialization.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DataSetId {
            get {
                return this._dataSetIdField;
            }
            set {
                this._dataSetIdField = value;
            }
        }
        
        /// <summary>
        /// SettingsList members are reference types, so they arrive as null when the element is
        /// absent from the message.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList IdentificationSettings {
            get {
                return this._identificationSettingsField;
            }
            set {
                this._identificationSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativeLocation {
            get {
                return this._relativeLocationField;
            }
            set {
                this._relativeLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> SubscriptionId {
            get {
                return this._subscriptionIdField;
            }
            set {
                this._subscriptionIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Returned by RequestItemDownload. DataSize is a long while MaximumSegmentSize and
    /// SegmentCount are ints, so the total can exceed int range: 5,000,000,000 bytes is above
    /// int.MaxValue of 2,147,483,647 but fits in DataSize.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class RequestItemDownloadResponse : object {
        
        private System.Guid _transferIdField;
        
        private long _dataSizeField;
        
        private int _maximumSegmentSizeField;
        
        private int _segmentCountField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _metadataField;
        
        /// <summary>
        /// The checksum is a raw byte array whose length this type does not fix; a SHA-1 digest is
        /// 20 bytes.
        /// </summary>
        private byte[] _sha1ChecksumField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TransferId {
            get {
                return this._transferIdField;
            }
            set {
                this._transferIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DataSize {
            get {
                return this._dataSizeField;
            }
            set {
                this._dataSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaximumSegmentSize {
            get {
                return this._maximumSegmentSizeField;
            }
            set {
                this._maximumSegmentSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SegmentCount {
            get {
                return this._segmentCountField;
            }
            set {
                this._segmentCountField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList Metadata {
            get {
                return this._metadataField;
            }
            set {
                this._metadataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Sha1Checksum {
            get {
                return this._sha1ChecksumField;
            }
            set {
                this._sha1ChecksumField = value;
            }
        }
    }
    
    /// <summary>
    /// Shared by RequestItemUpload and RequestAdapterUpload, so any member added here appears in
    /// both operations' replies.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class RequestUploadResponse : object {
        
        private System.Guid _transferIdField;
        
        private int _maximumSegmentSizeField;
        
        private int _segmentCountField;
        
        private bool _uploadNotRequiredField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TransferId {
            get {
                return this._transferIdField;
            }
            set {
                this._transferIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaximumSegmentSize {
            get {
                return this._maximumSegmentSizeField;
            }
            set {
                this._maximumSegmentSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SegmentCount {
            get {
                return this._segmentCountField;
            }
            set {
                this._segmentCountField = value;
            }
        }
        
        /// <summary>
        /// UploadNotRequired is the only member that is not a transfer figure; what TransferId and
        /// the segment members hold when it is true is decided by the service, not by this type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UploadNotRequired {
            get {
                return this._uploadNotRequiredField;
            }
            set {
                this._uploadNotRequiredField = value;
            }
        }
    }
    
    /// <summary>
    /// Same four locating members as DeleteItemRequest and ItemDownloadRequest; the metadata itself
    /// comes back as the operation's SettingsList return value rather than inside a response type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class DownloadItemMetadataRequest : object {
        
        private System.Guid _dataSetIdField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _identificationSettingsField;
        
        private string _relativeLocationField;
        
        private System.Nullable<System.Guid> _subscriptionIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DataSetId {
            get {
                return this._dataSetIdField;
            }
            set {
                this._dataSetIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList IdentificationSettings {
            get {
                return this._identificationSettingsField;
            }
            set {
                this._identificationSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativeLocation {
            get {
                return this._relativeLocationField;
            }
            set {
                this._relativeLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> SubscriptionId {
            get {
                return this._subscriptionIdField;
            }
            set {
                this._subscriptionIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Returned by RequestAdapterDownload. Compared with RequestItemDownloadResponse it has no
    /// Metadata or Sha1Checksum, so an adapter download carries no checksum in its response.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class RequestAdapterDownloadResponse : object {
        
        private System.Guid _transferIdField;
        
        private long _dataSizeField;
        
        private int _maximumSegmentSizeField;
        
        private int _segmentCountField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TransferId {
            get {
                return this._transferIdField;
            }
            set {
                this._transferIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DataSize {
            get {
                return this._dataSizeField;
            }
            set {
                this._dataSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaximumSegmentSize {
            get {
                return this._maximumSegmentSizeField;
            }
            set {
                this._maximumSegmentSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SegmentCount {
            get {
                return this._segmentCountField;
            }
            set {
                this._segmentCountField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds Metadata to the four locating members. UploadItemMetadata sends it in a single call, so
    /// no TransferId or segment data is involved.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class UploadItemMetadataRequest : object {
        
        private System.Guid _dataSetIdField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _identificationSettingsField;
        
        private string _relativeLocationField;
        
        private System.Nullable<System.Guid> _subscriptionIdField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _metadataField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DataSetId {
            get {
                return this._dataSetIdField;
            }
            set {
                this._dataSetIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList IdentificationSettings {
            get {
                return this._identificationSettingsField;
            }
            set {
                this._identificationSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativeLocation {
            get {
                return this._relativeLocationField;
            }
            set {
                this._relativeLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> SubscriptionId {
            get {
                return this._subscriptionIdField;
            }
            set {
                this._subscriptionIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList Metadata {
            get {
                return this._metadataField;
            }
            set {
                this._metadataField = value;
            }
        }
    }
    
    /// <summary>
    /// Carries one segment of an upload. The type places no limit on the length of SegmentData;
    /// MaximumSegmentSize from RequestUploadResponse is the figure the client has been given.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class UploadSegmentRequest : object {
        
        private System.Guid _transferIdField;
        
        /// <summary>
        /// Every segment of one transfer shares the same TransferId, so SegmentIndex is the member
        /// that says which segment a given one-way call delivers.
        /// </summary>
        private int _segmentIndexField;
        
        private byte[] _segmentDataField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TransferId {
            get {
                return this._transferIdField;
            }
            set {
                this._transferIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SegmentIndex {
            get {
                return this._segmentIndexField;
            }
            set {
                this._segmentIndexField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] SegmentData {
            get {
                return this._segmentDataField;
            }
            set {
                this._segmentDataField = value;
            }
        }
    }
    
    /// <summary>
    /// The request half of an item download; RequestItemDownload answers it with a TransferId that
    /// DownloadSegmentRequest then carries.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ItemDownloadRequest : object {
        
        private System.Guid _dataSetIdField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _identificationSettingsField;
        
        private string _relativeLocationField;
        
        private System.Nullable<System.Guid> _subscriptionIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DataSetId {
            get {
                return this._dataSetIdField;
            }
            set {
                this._dataSetIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList IdentificationSettings {
            get {
                return this._identificationSettingsField;
            }
            set {
                this._identificationSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativeLocation {
            get {
                return this._relativeLocationField;
            }
            set {
                this._relativeLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> SubscriptionId {
            get {
                return this._subscriptionIdField;
            }
            set {
                this._subscriptionIdField = value;
            }
        }
    }
    
    /// <summary>
    /// Asks for one segment by TransferId and SegmentIndex; the bytes come back as
    /// DownloadSegment's return value rather than in a response type.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class DownloadSegmentRequest : object {
        
        private System.Guid _transferIdField;
        
        private int _segmentIndexField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid TransferId {
            get {
                return this._transferIdField;
            }
            set {
                this._transferIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SegmentIndex {
            get {
                return this._segmentIndexField;
            }
            set {
                this._segmentIndexField = value;
            }
        }
    }
    
    /// <summary>
    /// Describes an adapter to upload. DataAdapterId is nullable, so a request may omit it, while
    /// RequestAdapterDownload takes a non-nullable Guid. Name, Description, TypeName and Settings
    /// travel with the request, and DataSize and Sha1Checksum describe the bytes sent afterwards
    /// through UploadSegment.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class AdapterUploadRequest : object {
        
        private System.Nullable<System.Guid> _dataAdapterIdField;
        
        private long _dataSizeField;
        
        private byte[] _sha1ChecksumField;
        
        private string _nameField;
        
        private string _descriptionField;
        
        private string _typeNameField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _settingsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> DataAdapterId {
            get {
                return this._dataAdapterIdField;
            }
            set {
                this._dataAdapterIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DataSize {
            get {
                return this._dataSizeField;
            }
            set {
                this._dataSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Sha1Checksum {
            get {
                return this._sha1ChecksumField;
            }
            set {
                this._sha1ChecksumField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this._nameField;
            }
            set {
                this._nameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this._descriptionField;
            }
            set {
                this._descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TypeName {
            get {
                return this._typeNameField;
            }
            set {
                this._typeNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList Settings {
            get {
                return this._settingsField;
            }
            set {
                this._settingsField = value;
            }
        }
    }
    
    /// <summary>
    /// The fullest item request: the four locating members plus DataSize, Metadata and
    /// Sha1Checksum, so size, metadata and checksum reach the service in the call that returns the
    /// TransferId, before any segment.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ItemUploadRequest : object {
        
        private System.Guid _dataSetIdField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _identificationSettingsField;
        
        private string _relativeLocationField;
        
        private System.Nullable<System.Guid> _subscriptionIdField;
        
        /// <summary>
        /// DataSize is a long here as in the download responses, so items beyond int range can be
        /// announced, while the segment count the service returns is an int.
        /// </summary>
        private long _dataSizeField;
        
        private Cylarel.Jabiru.Services.Common.SettingsList _metadataField;
        
        private byte[] _sha1ChecksumField;
        
        /// <summary>
        /// Without an Order setting, DataContractSerializer writes members alphabetically, not in
        /// declaration order: this type goes out as DataSetId, DataSize, IdentificationSettings,
        /// Metadata, RelativeLocation, Sha1Checksum, SubscriptionId.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid DataSetId {
            get {
                return this._dataSetIdField;
            }
            set {
                this._dataSetIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList IdentificationSettings {
            get {
                return this._identificationSettingsField;
            }
            set {
                this._identificationSettingsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RelativeLocation {
            get {
                return this._relativeLocationField;
            }
            set {
                this._relativeLocationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> SubscriptionId {
            get {
                return this._subscriptionIdField;
            }
            set {
                this._subscriptionIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long DataSize {
            get {
                return this._dataSizeField;
            }
            set {
                this._dataSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Cylarel.Jabiru.Services.Common.SettingsList Metadata {
            get {
                return this._metadataField;
            }
            set {
                this._metadataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Sha1Checksum {
            get {
                return this._sha1ChecksumField;
            }
            set {
                this._sha1ChecksumField = value;
            }
        }
    }
}
