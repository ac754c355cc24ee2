// Stand-in for Windows Workflow Foundation 3: System.Workflow.Activities (the sequence activity).
namespace System.Workflow.Activities
{
	using System.Workflow.ComponentModel;

	/// <summary>
	/// Runs its child activities in order, then <see cref="OnSequenceComplete"/>.
	/// </summary>
	public class SequenceActivity : CompositeActivity
	{
		protected internal override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			foreach (Activity child in this.Activities)
			{
				child.Run();
			}

			this.OnSequenceComplete(executionContext);

			return ActivityExecutionStatus.Closed;
		}

		protected virtual void OnSequenceComplete(ActivityExecutionContext executionContext)
		{
		}
	}
}
