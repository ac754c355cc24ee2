namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Provides information about a refreshed location in the data set
	/// </summary>
	/// <remarks>
	/// This information is used to update the merge task and provide the 
	/// presentation layer with this new information. The data set id
	/// is need to identify the data set that is being merged. The
	/// relative location is provided as this identifies the root
	/// location that has to be refreshed.
	/// </remarks>
	[Serializable]
	[DataContract]
	public class RefreshLocationRequest
	{
		#region Fields

		private Guid _dataSetId;
		private string _relativeLocation;

		#endregion

		#region Properties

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

		#endregion
	}
}
