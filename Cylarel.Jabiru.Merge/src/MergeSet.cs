namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.Xml.XPath;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	using Cylarel.Jabiru.Services.Common;

	/// <summary>
	/// Manages the information about the merge set to transfer to the client
	/// </summary>
	[DataContract]
	public class MergeSet
	{
		#region Fields

		private Guid _sessionId;
		private Guid _dataSetId;
		private Guid? _dataAdapterId;
		private byte[] _adapterSha1Checksum;
		private string _adapterTypeName;
		private SettingsList _adapterSettings;
		private SettingsList _connectionSettings;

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
		/// Gets or sets the data adapter id.
		/// </summary>
		/// <value>The data adapter id.</value>
		[DataMember]
		public Guid? DataAdapterId
		{
			get
			{
				return _dataAdapterId;
			}
			set
			{
				_dataAdapterId = value;
			}
		}

		/// <summary>
		/// Gets or sets the adapter SHA1 checksum.
		/// </summary>
		/// <value>The adapter SHA1 checksum.</value>
		[DataMember]
		public byte[] AdapterSha1Checksum
		{
			get
			{
				return _adapterSha1Checksum;
			}
			set
			{
				_adapterSha1Checksum = value;
			}
		}

		/// <summary>
		/// Gets or sets the name of the adapter type.
		/// </summary>
		/// <value>The name of the adapter type.</value>
		[DataMember]
		public string AdapterTypeName
		{
			get
			{
				return _adapterTypeName;
			}
			set
			{
				_adapterTypeName = value;
			}
		}

		/// <summary>
		/// Gets or sets the adapter settings.
		/// </summary>
		/// <value>The adapter settings.</value>
		[DataMember]
		public SettingsList AdapterSettings
		{
			get
			{
				return _adapterSettings;
			}
			set
			{
				_adapterSettings = value;
			}
		}

		/// <summary>
		/// Gets or sets the connection settings.
		/// </summary>
		/// <value>The connection settings.</value>
		[DataMember]
		public SettingsList ConnectionSettings
		{
			get
			{
				return _connectionSettings;
			}
			set
			{
				_connectionSettings = value;
			}
		}

		#endregion
	}
}
