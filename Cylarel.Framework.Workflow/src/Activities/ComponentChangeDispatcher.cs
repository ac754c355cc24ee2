/*
 * Brackets a property write with designer change notifications. The constructor records the old
 * value, subscribes to the property's value-changed event and raises the changing notification.
 * Dispose raises the changed notification with the old and new values. If no
 * IComponentChangeService is available, neither notification is raised.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace Cylarel.Framework.Workflow.Activities
{
	/// <summary>
	/// Ensures that orcas design experience reacts to a property change to activities in a workflow.
	/// </summary>
	internal sealed class ComponentChangeDispatcher : IDisposable
	{
		#region Fields

		private readonly object _component;
		private object _newValue;
		private readonly object _oldValue;
		private readonly PropertyDescriptor _property;
		private readonly IServiceProvider _serviceProvider;

		#endregion Fields

		#region Constructors

		public ComponentChangeDispatcher(IServiceProvider serviceProvider, object component, PropertyDescriptor propertyDescriptor)
		{
			this._serviceProvider = serviceProvider;
			this._component = component;
			this._property = propertyDescriptor;

			IComponentChangeService cs = serviceProvider.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (cs != null)
			{
				try
				{
					// The new value starts equal to the old one, so Dispose reports no difference
					// if no value-changed event arrives.
					this._newValue = this._oldValue = propertyDescriptor.GetValue(component);
					propertyDescriptor.AddValueChanged(component, new EventHandler(OnValueChanged));
					cs.OnComponentChanging(component, propertyDescriptor);
				}
				catch (CheckoutException checkoutException)
				{
					// A canceled checkout is ignored here, while any other CheckoutException
					// propagates.
					if (checkoutException != CheckoutException.Canceled)
					{
						throw;
					}
				}
			}
		}

		#endregion Constructors

		#region IDisposable Members

		public void Dispose()
		{
			IComponentChangeService cs = this._serviceProvider.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (cs != null)
			{
				cs.OnComponentChanged(_component, this._property, this._oldValue, this._newValue);
			}
		}

		#endregion IDisposable Members

		#region Privates

		private void OnValueChanged(object sender, EventArgs e)
		{
			this._newValue = this._property.GetValue(_component);
			// The handler unsubscribes itself, so only the first change is captured. Removal works
			// with a new delegate because delegates for the same method and target compare equal.
			this._property.RemoveValueChanged(_component, new EventHandler(OnValueChanged));
		}

		#endregion Privates
	}
}
