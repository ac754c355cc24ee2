namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.Runtime.Serialization;

	[Serializable]
	[DataContract]
	public class StartSessionRequest
	{
		#region Fields

		private string _machineName;
		private string _applicationName;

		#endregion

		#region Propertiess

		/// <summary>
		/// Gets the machine name.
		/// </summary>
		/// <value>The machine name.</value>
		[DataMember]
		public string MachineName
		{
			get
			{
				return _machineName;
			}
			set
			{
				_machineName = value;
			}
		}

		/// <summary>
		/// Gets the name of the application.
		/// </summary>
		/// <value>The name of the application.</value>
		[DataMember]
		public string ApplicationName
		{
			get
			{
				return _applicationName;
			}
			set
			{
				_applicationName = value;
			}
		}

		#endregion
	}
}
