// Stand-in for Windows Workflow Foundation 3: System.Workflow.ComponentModel (activities and their dependency properties).
// Only the members that Cylarel.Framework.Workflow and the designer code of its workflows call; activities run
// synchronously on the caller's thread.
namespace System.Workflow.ComponentModel
{
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// Options of a dependency property.
	/// </summary>
	[Flags]
	public enum DependencyPropertyOptions
	{
		Metadata = 8,
	}

	/// <summary>
	/// The state an activity is left in by its Execute.
	/// </summary>
	public enum ActivityExecutionStatus
	{
		Closed = 3,
	}

	/// <summary>
	/// Describes a dependency property: its options and attributes.
	/// </summary>
	public class PropertyMetadata
	{
		public PropertyMetadata(DependencyPropertyOptions options, params Attribute[] attributes)
		{
			this.Options = options;
			this.Attributes = attributes;
		}

		public DependencyPropertyOptions Options { get; private set; }

		public Attribute[] Attributes { get; private set; }
	}

	/// <summary>
	/// A property whose value a <see cref="DependencyObject"/> stores for it.
	/// </summary>
	public sealed class DependencyProperty
	{
		private DependencyProperty(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
		{
			this.Name = name;
			this.PropertyType = propertyType;
			this.OwnerType = ownerType;
			this.DefaultMetadata = metadata;
		}

		public string Name { get; private set; }

		public Type PropertyType { get; private set; }

		public Type OwnerType { get; private set; }

		public PropertyMetadata DefaultMetadata { get; private set; }

		internal object DefaultValue
		{
			get { return this.PropertyType.IsValueType ? Activator.CreateInstance(this.PropertyType) : null; }
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
		{
			return Register(name, propertyType, ownerType, null);
		}

		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
		{
			return new DependencyProperty(name, propertyType, ownerType, defaultMetadata);
		}
	}

	/// <summary>
	/// An object that stores the values of dependency properties, its own and attached ones.
	/// </summary>
	public abstract class DependencyObject
	{
		private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

		public object GetValue(DependencyProperty dependencyProperty)
		{
			object value;
			return this._values.TryGetValue(dependencyProperty, out value) ? value : dependencyProperty.DefaultValue;
		}

		public void SetValue(DependencyProperty dependencyProperty, object value)
		{
			this._values[dependencyProperty] = value;
		}

		public ActivityBind GetBinding(DependencyProperty dependencyProperty)
		{
			return this.GetValue(dependencyProperty) as ActivityBind;
		}

		public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
		{
			this._values[dependencyProperty] = bind;
		}
	}

	/// <summary>
	/// Binds a value to a property path of a named activity; the activity is looked up at run time among the
	/// ancestors of the activity that reads or writes the value (the activity itself included).
	/// </summary>
	public sealed class ActivityBind
	{
		public string Name { get; set; }

		public string Path { get; set; }

		public object GetRuntimeValue(Activity activity)
		{
			object target = this.FindActivity(activity);

			foreach (string member in this.Path.Split('.'))
			{
				target = GetProperty(target, member).GetValue(target, null);
			}

			return target;
		}

		public void SetRuntimeValue(Activity activity, object value)
		{
			object target = this.FindActivity(activity);
			string[] members = this.Path.Split('.');

			for (int index = 0; index < members.Length - 1; index++)
			{
				target = GetProperty(target, members[index]).GetValue(target, null);
			}

			GetProperty(target, members[members.Length - 1]).SetValue(target, value, null);
		}

		private Activity FindActivity(Activity activity)
		{
			for (Activity current = activity; current != null; current = current.Parent)
			{
				if (current.Name == this.Name)
				{
					return current;
				}
			}

			throw new InvalidOperationException("No activity named " + this.Name + " holds the activity " + activity.Name + ".");
		}

		private static Reflection.PropertyInfo GetProperty(object target, string name)
		{
			if (target == null)
			{
				throw new InvalidOperationException("The path has no object to read " + name + " from.");
			}

			Reflection.PropertyInfo property = target.GetType().GetProperty(name);
			if (property == null)
			{
				throw new InvalidOperationException(target.GetType().FullName + " has no public property " + name + ".");
			}

			return property;
		}
	}

	/// <summary>
	/// A named parameter of an invoked workflow whose value is bound to a property of the invoking workflow.
	/// </summary>
	public sealed class WorkflowParameterBinding : DependencyObject
	{
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(WorkflowParameterBinding));

		public string ParameterName { get; set; }
	}

	/// <summary>
	/// The parameter bindings of an activity that invokes a workflow.
	/// </summary>
	public sealed class WorkflowParameterBindingCollection : Collection<WorkflowParameterBinding>
	{
	}

	/// <summary>
	/// The context an activity executes in.
	/// </summary>
	public sealed class ActivityExecutionContext
	{
		internal ActivityExecutionContext(Activity activity)
		{
			this.Activity = activity;
		}

		public Activity Activity { get; private set; }
	}

	/// <summary>
	/// A step of a workflow.
	/// </summary>
	public class Activity : DependencyObject
	{
		public string Name { get; set; }

		public CompositeActivity Parent { get; internal set; }

		protected internal virtual void Initialize(IServiceProvider provider)
		{
		}

		protected internal virtual ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			return ActivityExecutionStatus.Closed;
		}

		internal ActivityExecutionStatus Run()
		{
			return this.Execute(new ActivityExecutionContext(this));
		}
	}

	/// <summary>
	/// An activity that holds child activities.
	/// </summary>
	public class CompositeActivity : Activity
	{
		private readonly ActivityCollection _activities;

		public CompositeActivity()
		{
			this._activities = new ActivityCollection(this);
		}

		public ActivityCollection Activities
		{
			get { return this._activities; }
		}

		protected internal override void Initialize(IServiceProvider provider)
		{
			foreach (Activity child in this._activities)
			{
				child.Initialize(provider);
			}
		}
	}

	/// <summary>
	/// The children of a composite activity; adding a child sets its parent.
	/// </summary>
	public sealed class ActivityCollection : Collection<Activity>
	{
		private readonly CompositeActivity _owner;

		internal ActivityCollection(CompositeActivity owner)
		{
			this._owner = owner;
		}

		protected override void InsertItem(int index, Activity item)
		{
			item.Parent = this._owner;
			base.InsertItem(index, item);
		}
	}
}

namespace System.Workflow.ComponentModel.Compiler
{
	/// <summary>
	/// Whether a property must be set for the activity to validate.
	/// </summary>
	public enum ValidationOption
	{
		Optional = 2,
	}

	/// <summary>
	/// Marks how a property is validated.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ValidationOptionAttribute : Attribute
	{
		public ValidationOptionAttribute(ValidationOption validationOption)
		{
			this.ValidationOption = validationOption;
		}

		public ValidationOption ValidationOption { get; private set; }
	}

	/// <summary>
	/// Resolves the types that rules refer to.
	/// </summary>
	public interface ITypeProvider
	{
	}
}
