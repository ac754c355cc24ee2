/*
 * Hosts a WCF greeting service on a free loopback port and calls it twice through a ChannelManager
 * built on a matching BasicHttpBinding.
 */
namespace Cylarel.Examples
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using Cylarel.Framework.Communication;

    /// <summary>
    ///   Part 005: hosts a small greeting service on 127.0.0.1 and calls it through a <see cref="ChannelManager{TChannel}" />.
    /// </summary>
    public static class ChannelExample
    {
        [ServiceContract]
        public interface IGreeter
        {
            [OperationContract]
            string Greet(string name, int times);
        }

        public class Greeter : IGreeter
        {
            public string Greet(string name, int times)
            {
                return "Hello, " + name + "! (greeting " + times + ")";
            }
        }

        public static void Run(string[] args)
        {
            // Port 0 asks the system for a free port; the listener is stopped at once so that the
            // service host can bind the port it was given.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            string address = "http://127.0.0.1:" + port + "/greeter";
            using (ServiceHost host = new ServiceHost(typeof(Greeter)))
            {
                host.AddServiceEndpoint(typeof(IGreeter), new BasicHttpBinding(), address);
                host.Open();
                Console.WriteLine("Service listening on " + address);

                // The client's binding must match the endpoint's BasicHttpBinding, and the address
                // is the same string the host listens on.
                using (ChannelManager<IGreeter> manager = new ChannelManager<IGreeter>(new BasicHttpBinding(), address))
                {
                    // Each call crosses HTTP to Greeter, so the replies read "Hello, alice!
                    // (greeting 1)" and "Hello, bob! (greeting 3)".
                    Console.WriteLine("Reply: " + manager.Channel.Greet("alice", 1));
                    Console.WriteLine("Reply: " + manager.Channel.Greet("bob", 3));
                }

                host.Close();
            }
        }
    }
}
