using System;
using System.Collections.Generic;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using Cylarel.Framework.Workflow.Properties;

namespace Cylarel.Framework.Workflow.RuntimeServices
{
	/// <summary>
	/// Runtime service implementation that executes workflows by locally using the
	/// manual workflow scheduler.
	/// </summary>
	/// <seealso cref="System.Workflow.Runtime.Hosting.WorkflowRuntimeService" />
	public class SynchronousWorkflowExecutionService
			: WorkflowRuntimeService, IDisposable
	{
		#region Fields

		private bool _disposed;
		private bool _eventsAreWired;
		private Dictionary<Guid, WorkflowExecutionResult> _results;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SynchronousWorkflowExecutionService"/> class.
		/// </summary>
		public SynchronousWorkflowExecutionService()
		{
			Results = new Dictionary<Guid, WorkflowExecutionResult>();
		}

		#endregion Constructors

		#region Methods

		private void Runtime_WorkflowAborted(object sender, WorkflowEventArgs e)
		{
			// Push the results out to the presentation
			WorkflowExecutionResult result = Results[e.WorkflowInstance.InstanceId];

			// Process the status
			result.WorkflowStatus = WorkflowStatuses.Aborted;
		}

		private void Runtime_WorkflowCompleted(object sender, WorkflowCompletedEventArgs e)
		{
			// Push the results out to the presentation
			WorkflowExecutionResult result = Results[e.WorkflowInstance.InstanceId];

			// Process the status and results
			result.WorkflowStatus = WorkflowStatuses.Completed;
			result.OutputParameters = e.OutputParameters;
		}

		private void Runtime_WorkflowPersisted(object sender, WorkflowEventArgs e)
		{
			// Push the results out to the presentation
			WorkflowExecutionResult result = Results[e.WorkflowInstance.InstanceId];

			// Process the status
			result.WorkflowStatus = WorkflowStatuses.Persisted;
		}

		private void Runtime_WorkflowSuspended(object sender, WorkflowSuspendedEventArgs e)
		{
			// Push the results out to the presentation
			WorkflowExecutionResult result = Results[e.WorkflowInstance.InstanceId];

			// Process the status
			result.WorkflowStatus = WorkflowStatuses.Suspended;
		}

		private void Runtime_WorkflowTerminated(object sender, WorkflowTerminatedEventArgs e)
		{
			// Push the results out to the presentation
			WorkflowExecutionResult result = Results[e.WorkflowInstance.InstanceId];

			// Process the status and exception
			result.WorkflowException = e.Exception;
			result.WorkflowStatus = WorkflowStatuses.Terminated;
		}

		private void EnsureRuntimeEvents()
		{
			if (!EventsAreWired)
			{
				// Register for the events
				this.Runtime.WorkflowAborted += Runtime_WorkflowAborted;
				this.Runtime.WorkflowCompleted += Runtime_WorkflowCompleted;
				this.Runtime.WorkflowPersisted += Runtime_WorkflowPersisted;
				this.Runtime.WorkflowSuspended += Runtime_WorkflowSuspended;
				this.Runtime.WorkflowTerminated += Runtime_WorkflowTerminated;

				// Mark the events as wired so we only register for the events once
				EventsAreWired = true;
			}
		}

		/// <summary>
		/// Executes the workflow.
		/// </summary>
		/// <remarks>
		/// A runtime must exist and a <see cref="ManualWorkflowSchedulerService"/> must exist in the runtime
		/// </remarks>
		/// <param name="workflowType">Type of the workflow.</param>
		/// <param name="inputParameters">The input parameters to the workflow.</param>
		/// <returns>
		/// A <see cref="WorkflowExecutionResult"/> object representing the results of the workflow.
		/// </returns>
		/// <exception cref="ArgumentNullException">Occurs if the workflow type is null.</exception>
		/// <exception cref="Exception">Occurs if the required services are not present in the runtime</exception>
		public WorkflowExecutionResult ExecuteWorkflow(Type workflowType, Dictionary<string, object> inputParameters)
		{
			if (workflowType == null)
			{
				throw new ArgumentNullException("workflowType");
			}

			this.EnsureRuntimeEvents();

			// Create and start a synchronous call for the workflow and
			// return the results as we get them

			WorkflowRuntime runtime = Runtime;

			ManualWorkflowSchedulerService scheduler = runtime.GetService<ManualWorkflowSchedulerService>();
			if (scheduler == null)
			{
				throw new Exception(String.Format(Resources.ServiceNotInRuntimeExceptionFormat, typeof(ManualWorkflowSchedulerService).FullName));
			}

			WorkflowExecutionResult results = new WorkflowExecutionResult();

			// Create the workflow instance
			WorkflowInstance instance = runtime.CreateWorkflow(workflowType, inputParameters);

			Results.Add(instance.InstanceId, results);

			// Start the workflow to trigger the event handlers
			instance.Start();

			// Run the workflow using the manual workflow scheduler service
			scheduler.RunWorkflow(instance.InstanceId);

			Results.Remove(instance.InstanceId);
			return results;
		}

		#endregion Methods

		#region IDisposable Members

		/// <summary>
		/// Disposes the resources used by this instance.
		/// </summary>
		public void Dispose()
		{
			if (!this.Disposed)
			{
				// Indicate this instance is disposed
				this.Disposed = true;

				if (EventsAreWired)
				{
					Runtime.WorkflowAborted -= Runtime_WorkflowAborted;
					Runtime.WorkflowCompleted -= Runtime_WorkflowCompleted;
					Runtime.WorkflowPersisted -= Runtime_WorkflowPersisted;
					Runtime.WorkflowSuspended -= Runtime_WorkflowSuspended;
					Runtime.WorkflowTerminated -= Runtime_WorkflowTerminated;

					EventsAreWired = false;
				}

				Results.Clear();
				Results = null;
			}
		}

		#endregion IDisposable Members

		#region Properties

		private Dictionary<Guid, WorkflowExecutionResult> Results
		{
			get { return _results; }
			set { _results = value; }
		}

		private bool EventsAreWired
		{
			get { return _eventsAreWired; }
			set { _eventsAreWired = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="SynchronousWorkflowExecutionService"/> is disposed.
		/// </summary>
		/// <value><c>true</c> if disposed; otherwise, <c>false</c>.</value>
		public bool Disposed
		{
			get { return _disposed; }
			set { _disposed = value; }
		}

		#endregion Properties
	}
}
