namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.Runtime.Serialization;

	using Cylarel.Jabiru.Services.Common;

	/// <summary>
	/// Provides information about the refreshed item.
	/// </summary>
	/// <remarks>
	/// This information is used to update the merge task and provide the 
	/// presentation layer with this new information. For the adapter
	/// to know which item has changed, two items are passed through
	/// to the server. The identification settings is used by the 
	/// identification component to identify the item that was changed.
	/// The relative location is provided as well to provide a progress
	/// message to the end user saying which item has changed.
	/// </remarks>
	[Serializable]
	[DataContract]
	public class RefreshItemRequest
	{
		#region Fields

		private Guid _dataSetId;
		private string _relativeLocation;
		private SettingsList _identificationSettings;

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

		#endregion
	}
}
