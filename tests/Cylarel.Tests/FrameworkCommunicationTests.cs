/*
 * Hosts a small WCF calculator through ServiceHosting and calls it over BasicHttpBinding through
 * ChannelManager's Channel. The tests check results, a typed fault declared with FaultContract, an
 * address with no listener, recovery after the host is closed and reopened on the same address,
 * and credentials set on the manager before the first call.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using Cylarel.Framework.Communication;
    using Xunit;

    public class FrameworkCommunicationTests
    {
        [ServiceContract]
        public interface ICalculator
        {
            [OperationContract]
            string Describe(int left, string operation, int right);

            [OperationContract]
            [FaultContract(typeof(CalculationFault))]
            int Divide(int left, int right);
        }

        [DataContract]
        public class CalculationFault
        {
            [DataMember]
            public string Reason { get; set; }
        }

        /// <summary>
        /// A single service instance handles every call, which lets ServiceHosting take an already
        /// constructed object.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class Calculator : ICalculator
        {
            public string Describe(int left, string operation, int right)
            {
                return left + " " + operation + " " + right;
            }

            public int Divide(int left, int right)
            {
                if (right == 0)
                {
                    // Divide declares this fault type with FaultContract, so the client receives
                    // FaultException<CalculationFault> with Reason intact.
                    throw new FaultException<CalculationFault>(new CalculationFault { Reason = "division by zero" }, "cannot divide");
                }

                return left / right;
            }
        }

        [Fact]
        public void ChannelCallsTheServiceAndPassesTypedFaultsThrough()
        {
            using (ServiceHosting host = new ServiceHosting(new Calculator(), typeof(ICalculator)))
            using (ChannelManager<ICalculator> manager = new ChannelManager<ICalculator>(new BasicHttpBinding(), host.Address))
            {
                Assert.Equal("6 / 3", manager.Channel.Describe(6, "/", 3));
                Assert.Equal(2, manager.Channel.Divide(6, 3));

                FaultException<CalculationFault> fault = Assert.Throws<FaultException<CalculationFault>>(() => manager.Channel.Divide(1, 0));
                Assert.Equal("division by zero", fault.Detail.Reason);
                // After a typed fault, the same manager still serves calls.
                Assert.Equal(3, manager.Channel.Divide(9, 3));
            }
        }

        [Fact]
        public void AddressWhereNothingListensGivesEndpointNotFound()
        {
            // The free port has no listener bound to it, so the call cannot reach a service.
            string address = "http://127.0.0.1:" + ServiceHosting.FreePort() + "/service";
            using (ChannelManager<ICalculator> manager = new ChannelManager<ICalculator>(new BasicHttpBinding(), address))
            {
                Assert.Throws<EndpointNotFoundException>(() => manager.Channel.Divide(4, 2));
            }
        }

        [Fact]
        public void ChannelRecoversWhenTheServiceComesBack()
        {
            using (ServiceHosting host = new ServiceHosting(new Calculator(), typeof(ICalculator)))
            using (ChannelManager<ICalculator> manager = new ChannelManager<ICalculator>(new BasicHttpBinding(), host.Address))
            {
                Assert.Equal(2, manager.Channel.Divide(4, 2));
                // Closing the host while the manager is in use makes the next call fail with
                // EndpointNotFoundException.
                host.Dispose();

                Assert.Throws<EndpointNotFoundException>(() => manager.Channel.Divide(4, 2));

                // A new host opens on the same address, and the existing manager's Channel must
                // reach it without being recreated by the test.
                using (new ServiceHosting(new Calculator(), typeof(ICalculator), host.Address))
                {
                    Assert.Equal(5, manager.Channel.Divide(10, 2));
                }
            }
        }

        [Fact]
        public void CredentialsSetBeforeTheFirstCallStayOnTheFactory()
        {
            using (ServiceHosting host = new ServiceHosting(new Calculator(), typeof(ICalculator)))
            using (ChannelManager<ICalculator> manager = new ChannelManager<ICalculator>(new BasicHttpBinding(), host.Address))
            {
                // Credentials set before any call are returned as the same object each time and
                // keep their value after the first call opens the channel.
                manager.Credentials.UserName.UserName = "alice";
                Assert.Same(manager.Credentials, manager.Credentials);

                manager.Channel.Divide(4, 2);

                Assert.Equal("alice", manager.Credentials.UserName.UserName);
            }
        }
    }
}
