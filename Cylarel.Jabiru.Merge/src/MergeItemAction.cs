namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.Runtime.Serialization;

	using Cylarel.Jabiru.Services.Common;

	/// <summary>
	/// Provides information for the next merge action
	/// </summary>
	[Serializable]
	[DataContract]
	public class MergeItemAction
	{
		#region Fields

		private SettingsList _identificationSettings;
		private string _relativeLocation;
		private TransferActions _action;

		#endregion

		#region Properties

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
		/// Gets or sets the action.
		/// </summary>
		/// <value>The action.</value>
		[DataMember]
		public TransferActions Action
		{
			get
			{
				return _action;
			}
			set
			{
				_action = value;
			}
		}

		#endregion
	}
}
