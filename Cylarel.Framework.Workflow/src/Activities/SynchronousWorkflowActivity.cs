using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Workflow.ComponentModel;

namespace Cylarel.Framework.Workflow.Activities
{
	/// <summary>
	/// Activity that runs another workflow through the <see cref="SynchronousWorkflowRuntime"/> and waits for its end.
	/// </summary>
	/// <remarks>
	/// Each of the <see cref="PropertyBindings"/> hands its bound value to the target workflow's parameter of the same
	/// name; when the target completes, each of its outputs that a binding names is written back through that binding.
	/// A target that does not complete ends this activity with the target's exception.
	/// </remarks>
	public class SynchronousWorkflowActivity
		: Activity
	{
		#region Fields

		/// <summary>
		/// The type of the workflow to run, fixed in the activity definition.
		/// </summary>
		public static readonly DependencyProperty TargetWorkflowProperty = DependencyProperty.Register("TargetWorkflow", typeof(Type), typeof(SynchronousWorkflowActivity), new PropertyMetadata(DependencyPropertyOptions.Metadata));

		private WorkflowParameterBindingCollection _propertyBindings;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Runs the target workflow with the bound values and writes its outputs back through the bindings.
		/// </summary>
		/// <param name="executionContext">The execution context.</param>
		/// <returns>The <see cref="ActivityExecutionStatus.Closed"/> status.</returns>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();

			foreach (WorkflowParameterBinding binding in PropertyBindings)
			{
				parameters[binding.ParameterName] = binding.GetBinding(WorkflowParameterBinding.ValueProperty).GetRuntimeValue(this);
			}

			WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(TargetWorkflow, parameters);

			if (result.WorkflowStatus != WorkflowStatuses.Completed)
			{
				throw result.WorkflowException;
			}

			foreach (WorkflowParameterBinding binding in PropertyBindings)
			{
				object value;

				if (result.OutputParameters.TryGetValue(binding.ParameterName, out value))
				{
					binding.GetBinding(WorkflowParameterBinding.ValueProperty).SetRuntimeValue(this, value);
				}
			}

			return ActivityExecutionStatus.Closed;
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets or sets the type of the workflow to run.
		/// </summary>
		/// <value>The type of the target workflow.</value>
		[Category("Activity")]
		[Description("The type of the workflow to run.")]
		public Type TargetWorkflow
		{
			get { return (Type)GetValue(TargetWorkflowProperty); }
			set { SetValue(TargetWorkflowProperty, value); }
		}

		/// <summary>
		/// Gets the bindings of the target workflow's parameters to properties of this activity's workflow.
		/// </summary>
		/// <value>The parameter bindings.</value>
		[Browsable(false)]
		public WorkflowParameterBindingCollection PropertyBindings
		{
			get
			{
				if (_propertyBindings != null)
				{
					return _propertyBindings;
				}

				return _propertyBindings = new WorkflowParameterBindingCollection();
			}
		}

		#endregion Properties
	}
}
