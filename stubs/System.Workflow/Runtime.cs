// Stand-in for Windows Workflow Foundation 3: System.Workflow.Runtime and .Runtime.Hosting (the runtime, its
// services, workflow instances and their events). A started instance runs when the manual scheduler runs it,
// to its end, on the calling thread. Creating a workflow starts the runtime, which then refuses to remove services
// until it is stopped. Nothing here aborts, persists or suspends a workflow, so those three events are declared for
// the host's handlers and never raised.
namespace System.Workflow.Runtime
{
	using System.Collections.Generic;
	using System.Reflection;
	using System.Workflow.ComponentModel;
	using System.Workflow.Runtime.Hosting;

	/// <summary>
	/// Hosts workflow instances and the services they use.
	/// </summary>
	public class WorkflowRuntime : IServiceProvider, IDisposable
	{
		private readonly List<object> _services = new List<object>();
		private readonly Dictionary<Guid, WorkflowInstance> _started = new Dictionary<Guid, WorkflowInstance>();
		private bool _isStarted;

		public event EventHandler<WorkflowEventArgs> WorkflowAborted;

		public event EventHandler<WorkflowCompletedEventArgs> WorkflowCompleted;

		public event EventHandler<WorkflowEventArgs> WorkflowPersisted;

		public event EventHandler<WorkflowSuspendedEventArgs> WorkflowSuspended;

		public event EventHandler<WorkflowTerminatedEventArgs> WorkflowTerminated;

		public void AddService(object service)
		{
			this._services.Add(service);

			WorkflowRuntimeService runtimeService = service as WorkflowRuntimeService;
			if (runtimeService != null)
			{
				runtimeService.Runtime = this;
			}
		}

		public void RemoveService(object service)
		{
			if (this._isStarted)
			{
				throw new InvalidOperationException("Services cannot be removed from a started workflow runtime.");
			}

			this._services.Remove(service);

			WorkflowRuntimeService runtimeService = service as WorkflowRuntimeService;
			if (runtimeService != null)
			{
				runtimeService.Runtime = null;
			}
		}

		public T GetService<T>()
		{
			return (T)this.GetService(typeof(T));
		}

		public object GetService(Type serviceType)
		{
			return this._services.Find(serviceType.IsInstanceOfType);
		}

		public WorkflowInstance CreateWorkflow(Type workflowType, Dictionary<string, object> namedArgumentValues)
		{
			Activity root = (Activity)Activator.CreateInstance(workflowType);

			if (namedArgumentValues != null)
			{
				foreach (KeyValuePair<string, object> argument in namedArgumentValues)
				{
					PropertyInfo property = workflowType.GetProperty(argument.Key);
					if (property == null || !property.CanWrite)
					{
						throw new ArgumentException("The workflow " + workflowType.FullName + " has no public property " + argument.Key + " to set.", "namedArgumentValues");
					}

					property.SetValue(root, argument.Value, null);
				}
			}

			root.Initialize(this);
			this._isStarted = true;

			return new WorkflowInstance(this, root);
		}

		public void StopRuntime()
		{
			this._isStarted = false;
			this._started.Clear();
		}

		public void Dispose()
		{
			this.StopRuntime();
		}

		internal void Schedule(WorkflowInstance instance)
		{
			this._started[instance.InstanceId] = instance;
		}

		internal bool Run(Guid instanceId)
		{
			WorkflowInstance instance;
			if (!this._started.TryGetValue(instanceId, out instance))
			{
				return false;
			}

			this._started.Remove(instanceId);

			try
			{
				instance.Root.Run();
			}
			catch (Exception exception)
			{
				Raise(this.WorkflowTerminated, new WorkflowTerminatedEventArgs(instance, exception));
				return true;
			}

			Raise(this.WorkflowCompleted, new WorkflowCompletedEventArgs(instance, ReadOutputs(instance.Root)));
			return true;
		}

		private static Dictionary<string, object> ReadOutputs(Activity root)
		{
			Dictionary<string, object> outputs = new Dictionary<string, object>();

			foreach (PropertyInfo property in root.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.GetIndexParameters().Length == 0 && property.DeclaringType.Assembly != typeof(Activity).Assembly)
				{
					outputs[property.Name] = property.GetValue(root, null);
				}
			}

			return outputs;
		}

		private void Raise<TArgs>(EventHandler<TArgs> handler, TArgs e) where TArgs : EventArgs
		{
			if (handler != null)
			{
				handler(this, e);
			}
		}
	}

	/// <summary>
	/// One workflow created by the runtime.
	/// </summary>
	public sealed class WorkflowInstance
	{
		private readonly WorkflowRuntime _runtime;

		internal WorkflowInstance(WorkflowRuntime runtime, Activity root)
		{
			this._runtime = runtime;
			this.Root = root;
			this.InstanceId = Guid.NewGuid();
		}

		public Guid InstanceId { get; private set; }

		internal Activity Root { get; private set; }

		public void Start()
		{
			this._runtime.Schedule(this);
		}
	}

	public class WorkflowEventArgs : EventArgs
	{
		internal WorkflowEventArgs(WorkflowInstance instance)
		{
			this.WorkflowInstance = instance;
		}

		public WorkflowInstance WorkflowInstance { get; private set; }
	}

	public class WorkflowCompletedEventArgs : WorkflowEventArgs
	{
		internal WorkflowCompletedEventArgs(WorkflowInstance instance, Dictionary<string, object> outputParameters)
			: base(instance)
		{
			this.OutputParameters = outputParameters;
		}

		public Dictionary<string, object> OutputParameters { get; private set; }
	}

	public class WorkflowSuspendedEventArgs : WorkflowEventArgs
	{
		internal WorkflowSuspendedEventArgs(WorkflowInstance instance)
			: base(instance)
		{
		}
	}

	public class WorkflowTerminatedEventArgs : WorkflowEventArgs
	{
		internal WorkflowTerminatedEventArgs(WorkflowInstance instance, Exception exception)
			: base(instance)
		{
			this.Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}

namespace System.Workflow.Runtime.Hosting
{
	/// <summary>
	/// A service that the runtime hands itself to when the service is added.
	/// </summary>
	public abstract class WorkflowRuntimeService
	{
		protected internal WorkflowRuntime Runtime { get; internal set; }
	}

	/// <summary>
	/// Schedules work on the host's thread: a started instance runs only when the host calls <see cref="RunWorkflow"/>.
	/// </summary>
	public class ManualWorkflowSchedulerService : WorkflowRuntimeService
	{
		public bool RunWorkflow(Guid workflowInstanceId)
		{
			return this.Runtime.Run(workflowInstanceId);
		}
	}
}
