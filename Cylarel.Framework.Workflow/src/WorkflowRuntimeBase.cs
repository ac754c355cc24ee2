using System;
using System.Collections.Generic;
using System.Workflow.Runtime;

namespace Cylarel.Framework.Workflow
{
	/// <summary>
	/// Base implementation of a <see cref="IDisposable"/> object that can create and execute a
	/// <see cref="WorkflowRuntime"/> object
	/// </summary>
	public abstract class WorkflowRuntimeBase
		: IDisposable
	{
		#region Fields

		private WorkflowRuntime _runtime;

		#endregion Fields

		#region Methods

		/// <summary>
		/// Creates the workflow runtime.
		/// </summary>
		protected virtual void CreateRuntime()
		{
			this._runtime = new WorkflowRuntime();
		}

		/// <summary>
		/// Destroys the workflow runtime.
		/// </summary>
		protected virtual void DestroyRuntime()
		{
			if (RuntimeExists)
			{
				this._runtime.StopRuntime();
				this._runtime.Dispose();
				this._runtime = null;
			}
		}

		/// <summary>
		/// Registers a service with the underlying <see cref="WorkflowRuntime"/> object.
		/// </summary>
		/// <param name="service">The service the register.</param>
		/// <remarks>
		/// This will register a service with the entire application domain. There is currently no support to have the
		/// service visible to only this <see cref="WorkflowRuntime"/> object.
		/// </remarks>
		public void AddService(object service)
		{
			// Add the service as a singleton service for the entire application domain
			Runtime.AddService(service);
		}

		/// <summary>
		/// Executes a workflow of the specified workflow type.
		/// </summary>
		/// <param name="workflowType">Type of the workflow.</param>
		/// <returns>
		/// A <see cref="WorkflowExecutionResult"/> object representing the results of the workflow.
		/// </returns>
		public WorkflowExecutionResult ExecuteWorkflow(Type workflowType)
		{
			return ExecuteWorkflow(workflowType, null);
		}

		#endregion Methods

		#region Abstractions

		/// <summary>
		/// Executes a workflow of the specifed type with the specified input parameters.
		/// </summary>
		/// <param name="workflowType">Type of the workflow.</param>
		/// <param name="parameters">The workflow parameters.</param>
		/// <returns>
		/// A <see cref="WorkflowExecutionResult"/> object representing the results of the workflow.
		/// </returns>
		public abstract WorkflowExecutionResult ExecuteWorkflow(Type workflowType, Dictionary<string, object> parameters);

		#endregion Abstractions

		#region Disposal

		/// <summary>
		/// Calls <see cref="WorkflowRuntimeBase.DestroyRuntime"/> if the <see cref="WorkflowRuntime"/> exists.
		/// </summary>
		public void Dispose()
		{
			if (RuntimeExists)
			{
				DestroyRuntime();
			}
		}

		#endregion Disposal

		#region Properties

		/// <summary>
		/// Gets a value indicating whether the runtime exists.
		/// </summary>
		/// <value><c>true</c> if the runtime exists; otherwise, <c>false</c>.</value>
		protected bool RuntimeExists
		{
			get { return this._runtime != null; }
		}

		/// <summary>
		/// Gets the runtime.
		/// </summary>
		/// <value>The runtime.</value>
		protected WorkflowRuntime Runtime
		{
			get
			{
				if (RuntimeExists)
				{
					return this._runtime;
				}

				CreateRuntime();
				return this._runtime;
			}
			set { this._runtime = value; }
		}

		#endregion Properties
	}
}
