/*
 * Hosts a single service instance on a local HTTP endpoint for a test and checks Jabiru contracts
 * by reflection. The short constructor picks a port with FreePort and passes the address to the
 * full constructor, which opens the host at once; Dispose closes it.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using Cylarel.Jabiru.Services.Common;
    using Xunit;

    /// <summary>
    ///   Hosts a service with BasicHttpBinding on 127.0.0.1 and a free port for the length of a test.
    /// </summary>
    internal sealed class ServiceHosting : IDisposable
    {
        private readonly ServiceHost _host;

        public ServiceHosting(object singletonService, Type contract)
            : this(singletonService, contract, "http://127.0.0.1:" + FreePort() + "/service")
        {
        }

        public ServiceHosting(object singletonService, Type contract, string address)
        {
            Address = address;
            _host = new ServiceHost(singletonService);
            _host.AddServiceEndpoint(contract, new BasicHttpBinding(), Address);
            _host.Open();
        }

        public string Address { get; private set; }

        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused loopback port, and the
        /// listener is stopped so the service host can bind that same port.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            _host.Close();
        }

        /// <summary>
        ///   Loads a Jabiru service contract and checks its operation count and one operation's faults.
        /// </summary>
        public static void AssertJabiruContract(Type contractType, string operationName, int operationCount)
        {
            ContractDescription contract = ContractDescription.GetContract(contractType);

            Assert.Equal(operationCount, contract.Operations.Count);
            // Fault detail types are sorted by name, so SecurityFault comes before
            // ValidationFault, and the operation must declare exactly these two.
            Assert.Equal(
                new[] { typeof(SecurityFault), typeof(ValidationFault) },
                contract.Operations.Find(operationName).Faults.Select(f => f.DetailType).OrderBy(t => t.Name));
        }
    }
}
