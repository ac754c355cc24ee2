using System;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Cylarel.Framework.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Cylarel.Framework.Communication
{
	/// <summary>
	/// Provides channel handling.
	/// </summary>
	/// <typeparam name="TChannel">The channel type.</typeparam>
	internal class ChannelHandler<TChannel> : RealProxy
	{
		private readonly String _configurationKey;
		private readonly ServiceEndpoint _endpoint;
		private readonly EndpointAddress _address;
		private ChannelFactory<TChannel> _factory;
		private readonly Binding _serviceBinding;
		private TChannel _channel;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelHandler&lt;TChannel&gt;"/> class.
		/// </summary>
		/// <param name="configurationKey">The configuration key.</param>
		/// <param name="endpoint">The endpoint.</param>
		/// <param name="remoteAddress">The remote address.</param>
		/// <param name="bindingValue">The binding value.</param>
		public ChannelHandler(String configurationKey, ServiceEndpoint endpoint, EndpointAddress remoteAddress, Binding bindingValue) : base(typeof (TChannel))
		{
			_configurationKey = configurationKey;
			_endpoint = endpoint;
			_address = remoteAddress;
			_serviceBinding = bindingValue;
		}

		/// <summary>
		/// Gets the configuration key.
		/// </summary>
		/// <value>The configuration key.</value>
		public String ConfigurationKey
		{
			get { return _configurationKey; }
		}

		/// <summary>
		/// Gets the end point.
		/// </summary>
		/// <value>The end point.</value>
		public ServiceEndpoint EndPoint
		{
			get { return _endpoint; }
		}

		/// <summary>
		/// Gets the remote address.
		/// </summary>
		/// <value>The remote address.</value>
		public EndpointAddress Address
		{
			get { return _address; }
		}

		/// <summary>
		/// Gets the service binding.
		/// </summary>
		/// <value>The service binding.</value>
		public Binding ServiceBinding
		{
			get { return _serviceBinding; }
		}

		/// <summary>
		/// Gets the channel factory.
		/// </summary>
		/// <value>The channel factory.</value>
		public ChannelFactory<TChannel> Factory
		{
			get
			{
				EnsureFactoryExists();

				return _factory;
			}
		}

		/// <summary>
		/// Gets the service channel.
		/// </summary>
		/// <value>The service channel.</value>
		private TChannel ServiceChannel
		{
			get
			{
				EnsureChannelExists();

				return _channel;
			}
		}

		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
			CloseInternal(false);
		}

		private void CloseInternal(bool forceAbort)
		{
			if (_channel != null)
			{
				if (_channel.Equals(default(TChannel)) == false)
				{
					_channel = default(TChannel);
				}
			}

			if (_factory != null)
			{
				if (_factory.State != CommunicationState.Faulted && forceAbort == false)
				{
					try
					{
						_factory.Close();
					}
					catch
					{
						_factory.Abort();
					}
				}
				else
				{
					_factory.Abort();
				}

				_factory = null;
			}
		}

		private void EnsureFactoryExists()
		{
			if (_factory == null || (_factory.State != CommunicationState.Opened && _factory.State != CommunicationState.Created))
			{
				Close();

				CreateFactory();
			}
		}

		private void CreateFactory()
		{
			if (String.IsNullOrEmpty(ConfigurationKey) == false)
			{
				_factory = new ChannelFactory<TChannel>(ConfigurationKey, Address);
			}
			else if (EndPoint != null)
			{
				_factory = new ChannelFactory<TChannel>(EndPoint);
			}
			else if (ServiceBinding != null)
			{
				_factory = new ChannelFactory<TChannel>(ServiceBinding, Address);
			}
			else
			{
				_factory = new ChannelFactory<TChannel>();
			}
		}

		private void EnsureChannelExists()
		{
			EnsureFactoryExists();

			if (_factory.State != CommunicationState.Opened)
			{
				_factory.Open();
			}

			if (_channel != null)
			{
				if (_channel.Equals(default(TChannel)) == false)
				{
					return;
				}
			}

			_channel = _factory.CreateChannel();
		}

		/// <summary>
		/// When overridden in a derived class, invokes the method that is specified in the provided <see cref="T:System.Runtime.Remoting.Messaging.IMessage"></see> on the remote object that is represented by the current instance.
		/// </summary>
		/// <param name="msg">A <see cref="T:System.Runtime.Remoting.Messaging.IMessage"></see> that contains a <see cref="T:System.Collections.IDictionary"></see> of information about the method call.</param>
		/// <returns>
		/// The message returned by the invoked method, containing the return value and any out or ref parameters.
		/// </returns>
		public override IMessage Invoke(IMessage msg)
		{
			ReturnMessage result;

			Object returnValue = null;
			Exception exception = null;

			try
			{
				String methodName = (String) msg.Properties["__MethodName"];
				Type[] signature = (Type[]) msg.Properties["__MethodSignature"];

				MethodCacheKey cacheKey = new MethodCacheKey(typeof (TChannel).TypeHandle, methodName, signature);
				MethodBase method = MethodCache.Retrieve(cacheKey);

				if (method != null)
				{
					try
					{
						returnValue = InvokeServiceMethod(method, (object[]) msg.Properties["__Args"]);
					}
					catch (CommunicationObjectFaultedException)
					{
						CloseInternal(true);
						returnValue = InvokeServiceMethod(method, (object[]) msg.Properties["__Args"]);
					}
					catch (CommunicationObjectAbortedException)
					{
						CloseInternal(true);
						returnValue = InvokeServiceMethod(method, (object[]) msg.Properties["__Args"]);
					}
				}
				else
				{
					throw new MissingMethodException(typeof (TChannel).Name, methodName);
				}
			}
			catch (TimeoutException ex)
			{
				CloseInternal(true);
				exception = ex;
			}
			catch (FaultException ex)
			{
				exception = ex;
			}
			catch (CommunicationException ex)
			{
				CloseInternal(true);
				exception = ex;
			}
			catch (Exception ex)
			{
				CloseInternal(false);
				exception = ex;
			}

			IMethodCallMessage call = msg as IMethodCallMessage;

			if (exception == null)
			{
				result = new ReturnMessage(returnValue, null, 0, null, call);
			}
			else
			{
				result = new ReturnMessage(exception, call);
			}

			return result;
		}

		private object InvokeServiceMethod(MethodBase method, object[] parameters)
		{
			try
			{
				return method.Invoke(ServiceChannel, parameters);
			}
			catch (TargetInvocationException ex)
			{
				if (ex.InnerException != null)
				{
					throw ex.InnerException;
				}

				throw;
			}
		}
	}
}
