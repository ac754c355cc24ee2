using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime.Hosting;

namespace Cylarel.Framework.Workflow.Activities
{
	/// <summary>
	/// Activity designer for the <see cref="DynamicPropertiesActivity"/>
	/// </summary>
	public class DynamicPropertiesActivityDesigner
		: ActivityDesigner
	{
		/// <summary>
		/// Override of the <see cref="ActivityDesigner.PreFilterProperties"/> method.
		/// </summary>
		/// <param name="properties">The properties.</param>
		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties(properties);

			DynamicPropertiesActivity dynamicActivity = this.Activity as DynamicPropertiesActivity;
			if (dynamicActivity != null)
			{
				dynamicActivity.AddProperties(properties);
			}
		}

		/// <summary>
		/// Override of the <see cref="ActivityDesigner.OnActivityChanged"/>
		/// </summary>
		/// <param name="e">The <see cref="ActivityChangedEventArgs"/> instance containing the event data.</param>
		protected override void OnActivityChanged(ActivityChangedEventArgs e)
		{
			base.OnActivityChanged(e);

			if (e.Member != null)
			{
				DynamicPropertiesActivity dynamicActivity = this.Activity as DynamicPropertiesActivity;
				if (dynamicActivity != null && dynamicActivity.IsDynamicSourceProperty(e.Member))
				{
					dynamicActivity.PropertyBindings.Clear();
					TypeDescriptor.Refresh(e.Activity);
				}
			}
		}
	}
}
