namespace Cylarel.Framework.Workflow
{
	/// <summary>
	/// The states a workflow run can end in.
	/// </summary>
	public enum WorkflowStatuses
	{
		/// <summary>
		/// The workflow was aborted.
		/// </summary>
		Aborted,

		/// <summary>
		/// The workflow ran to its end.
		/// </summary>
		Completed,

		/// <summary>
		/// The workflow was persisted.
		/// </summary>
		Persisted,

		/// <summary>
		/// The workflow was suspended.
		/// </summary>
		Suspended,

		/// <summary>
		/// The workflow ended with an exception.
		/// </summary>
		Terminated
	}
}
