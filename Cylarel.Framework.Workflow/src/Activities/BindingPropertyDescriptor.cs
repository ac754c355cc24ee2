/*
 * Exposes a workflow parameter as a designer property. Reads and writes go through the component's
 * public PropertyBindings collection, found by reflection, not through a real property on the
 * component. A stored value may be a plain object or an ActivityBind, and SetValue either stores a
 * new bind, writes through an existing bind, or stores the plain value. When the component has a
 * site, each write is wrapped in a ComponentChangeDispatcher so the designer gets changing and
 * changed notifications around it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;

namespace Cylarel.Framework.Workflow.Activities
{
	internal class BindingPropertyDescriptor : PropertyDescriptor
	{
		#region Fields

		private readonly Type _componentType;
		private readonly string _description;
		private readonly Type _propertyType;

		#endregion Fields

		#region Constructors

		internal BindingPropertyDescriptor(Type componentType, PropertyInfo propertyDetails, params Attribute[] attributes)
			: base(propertyDetails.Name, attributes)
		{
			if (componentType == null)
			{
				throw new ArgumentNullException("componentType");
			}
			if (propertyDetails == null)
			{
				throw new ArgumentNullException("propertyDetails");
			}

			// The description comes from the first DescriptionAttribute on the property, inherited
			// ones included; if there is none, the description is an empty string.
			object[] descriptionAttributes = propertyDetails.GetCustomAttributes(typeof(DescriptionAttribute), true);
			if (descriptionAttributes != null && descriptionAttributes.Length > 0)
			{
				this._description = ((DescriptionAttribute)descriptionAttributes[0]).Description;
			}
			else
			{
				this._description = string.Empty;
			}

			this._componentType = componentType;
			this._propertyType = propertyDetails.PropertyType;
		}

		/// <summary>
		/// This overload is for parameters with no PropertyInfo behind them, so the description is
		/// always empty.
		/// </summary>
		internal BindingPropertyDescriptor(Type componentType, string propertyName, Type propertyType, params Attribute[] attributes)
			: base(propertyName, attributes)
		{
			if (componentType == null)
			{
				throw new ArgumentNullException("componentType");
			}
			if (String.IsNullOrEmpty(propertyName))
			{
				throw new ArgumentNullException("propertyName");
			}
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			this._description = String.Empty;
			this._componentType = componentType;
			this._propertyType = propertyType;
		}

		#endregion Constructors

		#region Methods

		public static BindingPropertyDescriptor CreateDescriptor(Type componentType, string propertyName, Type propertyType, params Attribute[] attributes)
		{
			return new BindingPropertyDescriptor(componentType, propertyName, propertyType, attributes);
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this.PropertyType, editorBaseType);
		}

		/// <summary>
		/// Returns null unless the component's type has a public instance property named
		/// PropertyBindings, typed exactly as WorkflowParameterBindingCollection and taking no
		/// index arguments; callers treat null as having no parameters.
		/// </summary>
		private static WorkflowParameterBindingCollection GetPropertyBindings(object component)
		{
			WorkflowParameterBindingCollection propertyBindings = null;
			if (component.GetType().GetProperty("PropertyBindings", BindingFlags.ExactBinding | BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy | BindingFlags.GetProperty, null, typeof(WorkflowParameterBindingCollection), new Type[0], new ParameterModifier[0]) != null)
			{
				propertyBindings = component.GetType().InvokeMember("PropertyBindings", BindingFlags.ExactBinding | BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy | BindingFlags.GetProperty, null, component, new object[0], System.Globalization.CultureInfo.InvariantCulture) as WorkflowParameterBindingCollection;
			}

			return propertyBindings;
		}

		public override object GetValue(object component)
		{
			WorkflowParameterBindingCollection propertyBindings = GetPropertyBindings(component);
			string propertyName = this.Name;
			// The binding key drops a leading "(Parameter) ": the name "(Parameter) Amount" looks
			// up "Amount", and a name without the prefix is used as is.
			string parameterName = propertyName.StartsWith("(Parameter) ", StringComparison.Ordinal) ? propertyName.Substring("(Parameter) ".Length) : propertyName;
			if (propertyBindings == null || !propertyBindings.Contains(parameterName))
			{
				return null;
			}

			// For a bound parameter the ActivityBind itself is returned, not the value it points
			// to, so the designer shows the binding.
			if (propertyBindings[parameterName].IsBindingSet(WorkflowParameterBinding.ValueProperty))
			{
				return propertyBindings[parameterName].GetBinding(WorkflowParameterBinding.ValueProperty);
			}

			return propertyBindings[parameterName].GetValue(WorkflowParameterBinding.ValueProperty);
		}

		public override void ResetValue(object component)
		{
			// Value types are skipped because null cannot stand for them.
			if (this.PropertyType != null && !this.PropertyType.IsValueType)
			{
				this.SetValue(component, null);
			}
		}

		public override void SetValue(object component, object value)
		{
			if (component == null)
			{
				return;
			}

			IServiceProvider serviceProvider = GetSite(component);
			// Disposing the dispatcher at the end of the using block sends the changed
			// notification after the write has finished. With no site the variable is null and the
			// using block does not dispose anything.
			using (ComponentChangeDispatcher changeDispatcher = (serviceProvider != null) ? new ComponentChangeDispatcher(serviceProvider, component, this) : null)
			{
				try
				{
					WorkflowParameterBindingCollection propertyBindings = GetPropertyBindings(component);
					if (propertyBindings != null)
					{
						string parameterName;
						if (this.Name.StartsWith("(Parameter) ", StringComparison.Ordinal))
						{
							parameterName = this.Name.Substring("(Parameter) ".Length);
						}
						else
						{
							parameterName = this.Name;
						}

						WorkflowParameterBinding binding;
						if (propertyBindings.Contains(parameterName))
						{
							binding = propertyBindings[parameterName];
						}
						else
						{
							// An unknown parameter gets a new binding added to the collection, so
							// the first write creates the entry.
							binding = new WorkflowParameterBinding(parameterName);
							propertyBindings.Add(binding);
						}

						// The current value is read before anything is written, so that an
						// existing bind can be detected.
						object currentValue = GetValue(component);
						// The order matters: a new ActivityBind replaces the binding. Otherwise,
						// if the parameter is already bound, the plain value is written through
						// the bind at runtime with the component as the Activity. Only if neither
						// applies is the value stored directly.
						if (value is ActivityBind)
						{
							binding.SetBinding(WorkflowParameterBinding.ValueProperty, value as ActivityBind);
						}
						else if (currentValue != null && currentValue is ActivityBind)
						{
							ActivityBind bind = currentValue as ActivityBind;
							bind.SetRuntimeValue((Activity)component, value);
						}
						else
						{
							binding.SetValue(WorkflowParameterBinding.ValueProperty, value);
						}

						// This raises the value-changed handlers, including the dispatcher's, so
						// the dispatcher can capture the new value before it is disposed.
						OnValueChanged(component, EventArgs.Empty);
					}
				}
				catch (Exception e)
				{
					// Failures inside reflected calls arrive wrapped in TargetInvocationException,
					// so the inner exception is rethrown to give callers the underlying error.
					if (e is TargetInvocationException && e.InnerException != null)
					{
						throw e.InnerException;
					}

					throw;
				}
			}
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}

		#endregion Methods

		#region Properties

		public override AttributeCollection Attributes
		{
			get
			{
				ArrayList attributes = new ArrayList();
				// The descriptor's own attributes are merged with those declared on the property
				// type, so attributes at type level also apply to this property.
				attributes.AddRange(base.Attributes);
				attributes.AddRange(TypeDescriptor.GetAttributes(this.PropertyType));

				return new AttributeCollection((Attribute[])attributes.ToArray(typeof(Attribute)));
			}
		}

		public override string Category
		{
			get
			{
				return "Properties";
			}
		}

		public override Type ComponentType
		{
			get
			{
				return this._componentType;
			}
		}

		public override TypeConverter Converter
		{
			get
			{
				// A new converter instance is created on every read of this property.
				return new ActivityBindTypeConverter();
			}
		}

		public override string Description
		{
			get
			{
				return this._description;
			}
		}

		public override string DisplayName
		{
			get
			{
				return this.Name;
			}
		}

		public override bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public override Type PropertyType
		{
			get
			{
				return this._propertyType;
			}
		}

		#endregion Properties
	}
}
