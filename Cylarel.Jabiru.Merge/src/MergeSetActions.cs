namespace Cylarel.Jabiru.Merge
{
	using System.Runtime.Serialization;

	/// <summary>
	/// The valid actions for a merge set.
	/// </summary>
	public enum MergeSetActions : byte
	{
		/// <summary>
		/// No actions are available.
		/// </summary>
		[EnumMember]
		None = 0,

		/// <summary>
		/// Client items need to be processed.
		/// </summary>
		[EnumMember]
		ProcessClientItems = 1,

		/// <summary>
		/// Server items need to be processed.
		/// </summary>
		[EnumMember]
		ProcessServerItems = 2,
	}
}
