using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace Cylarel.Framework.Communication
{
	/// <summary>
	/// Provides channel management for a service channel
	/// </summary>
	/// <typeparam name="TChannel">The contract for the service channel</typeparam>
	public sealed class ChannelManager<TChannel> : IDisposable where TChannel : class
	{
		private readonly ChannelHandler<TChannel> _handler;
		private readonly TChannel _channel;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelManager{TChannel}"/> class.
		/// </summary>
		public ChannelManager() : this(string.Empty, null, null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelManager{TChannel}"/> class.
		/// </summary>
		/// <param name="binding">The binding.</param>
		public ChannelManager(Binding binding) : this(string.Empty, null, null, binding)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelManager{TChannel}"/> class.
		/// </summary>
		/// <param name="endpoint">The endpoint.</param>
		public ChannelManager(ServiceEndpoint endpoint) : this(string.Empty, endpoint, null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelManager{TChannel}"/> class.
		/// </summary>
		/// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
		public ChannelManager(String endpointConfigurationName) : this(endpointConfigurationName, null, null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelManager{TChannel}"/> class.
		/// </summary>
		/// <param name="binding">The binding.</param>
		/// <param name="remoteAddress">The remote address.</param>
		public ChannelManager(Binding binding, EndpointAddress remoteAddress) : this(string.Empty, null, remoteAddress, binding)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelManager{TChannel}"/> class.
		/// </summary>
		/// <param name="binding">The binding.</param>
		/// <param name="remoteAddress">The remote address.</param>
		public ChannelManager(Binding binding, String remoteAddress) : this(string.Empty, null, new EndpointAddress(remoteAddress), binding)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ChannelManager{TChannel}"/> class.
		/// </summary>
		/// <param name="endpointConfigurationName">Name of the endpoint configuration.</param>
		/// <param name="remoteAddress">The remote address.</param>
		public ChannelManager(string endpointConfigurationName, EndpointAddress remoteAddress) : this(endpointConfigurationName, null, remoteAddress, null)
		{
		}

		private ChannelManager(string configurationKey, ServiceEndpoint endpoint, EndpointAddress remoteAddress, Binding binding)
		{
			_handler = new ChannelHandler<TChannel>(configurationKey, endpoint, remoteAddress, binding);
			_channel = (TChannel)_handler.GetTransparentProxy();
		}

		/// <summary>
		/// Closes the channel and channel factory.
		/// </summary>
		public void Close()
		{
			_handler.Close();
		}

		#region IDisposable Members

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			_handler.Close();
		}

		#endregion

		/// <summary>
		/// Gets the channel.
		/// </summary>
		/// <value>The channel.</value>
		public TChannel Channel
		{
			get { return _channel; }
		}

		/// <summary>
		/// Gets the credentials.
		/// </summary>
		/// <value>The credentials.</value>
		public ClientCredentials Credentials
		{
			get { return _handler.Factory.Credentials; }
		}
	}
}
