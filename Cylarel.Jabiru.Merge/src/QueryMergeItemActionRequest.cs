namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.Runtime.Serialization;

	using Cylarel.Jabiru.Services.Common;

	[Serializable]
	[DataContract]
	public class QueryMergeItemActionRequest
	{
		#region Fields

		private Guid _sessionId;
		private Guid _dataSetId;
		private string _relativeLocation;
		private SettingsList _identificationSettings;
		private bool _exists;
		private SettingsList _metadata;
		private long _dataSize;
		private byte[] _sha1Checksum;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the session id.
		/// </summary>
		/// <value>The session id.</value>
		[DataMember]
		public Guid SessionId
		{
			get
			{
				return _sessionId;
			}
			set
			{
				_sessionId = value;
			}
		}

		/// <summary>
		/// Gets or sets the data set id.
		/// </summary>
		/// <value>The data set id.</value>
		[DataMember]
		public Guid DataSetId
		{
			get
			{
				return _dataSetId;
			}
			set
			{
				_dataSetId = value;
			}
		}

		/// <summary>
		/// Gets or sets the relative location.
		/// </summary>
		/// <value>The relative location.</value>
		[DataMember]
		public string RelativeLocation
		{
			get
			{
				return _relativeLocation;
			}
			set
			{
				_relativeLocation = value;
			}
		}

		/// <summary>
		/// Gets or sets the identification settings.
		/// </summary>
		/// <value>The identification settings.</value>
		[DataMember]
		public SettingsList IdentificationSettings
		{
			get
			{
				return _identificationSettings;
			}
			set
			{
				_identificationSettings = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="QueryMergeItemActionRequest"/> is exists.
		/// </summary>
		/// <value><c>true</c> if exists; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool Exists
		{
			get
			{
				return _exists;
			}
			set
			{
				_exists = value;
			}
		}

		/// <summary>
		/// Gets or sets the metadata.
		/// </summary>
		/// <value>The metadata.</value>
		[DataMember]
		public SettingsList Metadata
		{
			get
			{
				return _metadata;
			}
			set
			{
				_metadata = value;
			}
		}

		/// <summary>
		/// Gets or sets the size of the data.
		/// </summary>
		/// <value>The size of the data.</value>
		[DataMember]
		public long DataSize
		{
			get
			{
				return _dataSize;
			}
			set
			{
				_dataSize = value;
			}
		}

		/// <summary>
		/// Gets or sets the SHA1 checksum of the data.
		/// </summary>
		/// <value>The SHA1 checksum.</value>
		[DataMember]
		public byte[] Sha1Checksum
		{
			get
			{
				return _sha1Checksum;
			}
			set
			{
				_sha1Checksum = value;
			}
		}

		#endregion
	}
}
