namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.Xml.XPath;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	using Cylarel.Jabiru.Services.Common;

	[Serializable]
	[DataContract]
	public class MergeSetRequest
	{
		#region Fields

		private Guid _sessionId;
		private Guid _dataSetId;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the session id.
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
		/// Gets the data set id.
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

		#endregion
	}
}
