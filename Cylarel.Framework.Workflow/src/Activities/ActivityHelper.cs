using System.Workflow.ComponentModel;

namespace Cylarel.Framework.Workflow.Activities
{
	/// <summary>
	/// Helpers for walking an activity tree.
	/// </summary>
	internal static class ActivityHelper
	{
		#region Methods

		/// <summary>
		/// Gets the activity that owns the specified activity: the root of its parent chain, the workflow
		/// that holds the rule definitions.
		/// </summary>
		/// <param name="activity">The activity.</param>
		/// <returns>The root activity.</returns>
		public static Activity GetOwningActivity(Activity activity)
		{
			Activity owner = activity;

			while (owner.Parent != null)
			{
				owner = owner.Parent;
			}

			return owner;
		}

		#endregion Methods
	}
}
