using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;
using Cylarel.Framework.Workflow.RuntimeServices;

namespace Cylarel.Framework.Workflow
{
	/// <summary>
	/// Singleton implementation of the <see cref="WorkflowRuntimeBase"/> object.
	/// </summary>
	public sealed class SynchronousWorkflowRuntime
		: WorkflowRuntimeBase
	{
		#region Fields

		private static SynchronousWorkflowRuntime _singleton;
		private static readonly object _singletonLock = new object();
		private SynchronousWorkflowExecutionService _synchronousService;

		#endregion Fields

		#region Constructors

		private SynchronousWorkflowRuntime()
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Creates the workflow runtime.
		/// </summary>
		/// <remarks>
		/// This will create a synchronous workflow runtime in which all services are locally
		/// executed via a call from the caller so the workflow does not have to wait for a valid
		/// threadpool thread to become available.
		/// </remarks>
		protected override void CreateRuntime()
		{
			base.CreateRuntime();

			// Create the synchronous workflow execution service
			SynchronousService = new SynchronousWorkflowExecutionService();

			// Register the workflow scheduler
			AddService(new ManualWorkflowSchedulerService());
			AddService(SynchronousService);
		}

		/// <summary>
		/// Destroys the runtime.
		/// </summary>
		protected override void DestroyRuntime()
		{
			if (RuntimeExists)
			{
				SynchronousService.Dispose();
				Runtime.StopRuntime();
				Runtime.RemoveService(SynchronousService);
				SynchronousService = null;
			}

			base.DestroyRuntime();
		}

		/// <summary>
		/// Executes a workflow of the specifed type with the specified input parameters.
		/// </summary>
		/// <param name="workflowType">Type of the workflow.</param>
		/// <param name="parameters">The workflow parameters.</param>
		/// <returns>
		/// A <see cref="WorkflowExecutionResult"/> object representing the results of the workflow.
		/// </returns>
		public override WorkflowExecutionResult ExecuteWorkflow(System.Type workflowType, System.Collections.Generic.Dictionary<string, object> parameters)
		{
			if (!RuntimeExists)
			{
				// Create the runtime before trying to execute the workflow
				CreateRuntime();
			}

			return SynchronousService.ExecuteWorkflow(workflowType, parameters);
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets the current.
		/// </summary>
		/// <value>The current <see cref="SynchronousWorkflowRuntime"/> singleton.</value>
		public static SynchronousWorkflowRuntime Current
		{
			get
			{
				lock (_singletonLock)
				{
					if (_singleton != null)
					{
						return _singleton;
					}

					return _singleton = new SynchronousWorkflowRuntime();
				}
			}
		}

		private SynchronousWorkflowExecutionService SynchronousService
		{
			get { return _synchronousService; }
			set { _synchronousService = value; }
		}

		#endregion Properties
	}
}
