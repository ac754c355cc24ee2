using System;
using System.Collections.Generic;

namespace Cylarel.Framework.Workflow
{
	/// <summary>
	/// Results of executing a workflow
	/// </summary>
	public class WorkflowExecutionResult
	{
		#region Fields

		private Dictionary<string, object> _outputParameters;
		private Exception _workflowException;
		private WorkflowStatuses _workflowStatus;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkflowExecutionResult"/> class.
		/// </summary>
		public WorkflowExecutionResult()
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the output parameters.
		/// </summary>
		/// <value>The output parameters.</value>
		/// <remarks>The output parameters are only populated on
		/// the completion of a workflow.</remarks>
		public Dictionary<string, object> OutputParameters
		{
			get { return _outputParameters; }
			set { _outputParameters = value; }
		}

		/// <summary>
		/// Gets or sets the workflow exception.
		/// </summary>
		/// <value>The workflow exception.</value>
		public Exception WorkflowException
		{
			get { return _workflowException; }
			set { _workflowException = value; }
		}

		/// <summary>
		/// Gets or sets the workflow status.
		/// </summary>
		/// <value>The workflow status.</value>
		public WorkflowStatuses WorkflowStatus
		{
			get { return _workflowStatus; }
			set { _workflowStatus = value; }
		}

		#endregion Properties
	}
}
