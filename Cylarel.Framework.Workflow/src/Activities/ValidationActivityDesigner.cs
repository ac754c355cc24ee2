using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace Cylarel.Framework.Workflow.Activities
{
	/// <summary>
	/// Activity designer for the <see cref="ValidationBaseActivity"/>.
	/// </summary>
	[ActivityDesignerTheme(typeof(ValidationActivityDesignerTheme))]
	internal sealed class ValidationActivityDesigner
		: ActivityDesigner
	{
	}
}
