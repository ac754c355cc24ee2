namespace Cylarel.Tests
{
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel.Description;
    using Cylarel.Jabiru.Merge;
    using Cylarel.Jabiru.Services.Common;
    using Xunit;

    public class JabiruMergeTests
    {
        [Fact]
        public void ContractLoadsWithItsOperationsAndFaults()
        {
            ContractDescription contract = ContractDescription.GetContract(typeof(IMergeService));

            Assert.Equal(10, contract.Operations.Count);
            Assert.Equal(
                new[] { typeof(SecurityFault), typeof(ValidationFault) },
                contract.Operations.Find("GetNextMergeItem").Faults.Select(f => f.DetailType).OrderBy(t => t.Name));
        }

        [Fact]
        public void MergeItemActionCarriesItsRelativeLocation()
        {
            MergeItemAction copy = (MergeItemAction)Serialization.RoundTrip(new DataContractSerializer(typeof(MergeItemAction)), new MergeItemAction { RelativeLocation = "a/b" });

            Assert.Equal("a/b", copy.RelativeLocation);
        }
    }
}
