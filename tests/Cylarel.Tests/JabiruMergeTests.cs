/*
 * Checks that the merge service contract loads with 10 operations and declared faults on
 * GetNextMergeItem, and that a MergeItemAction keeps its RelativeLocation through a data-contract
 * round trip.
 */
namespace Cylarel.Tests
{
    using System.Runtime.Serialization;
    using Cylarel.Jabiru.Merge;
    using Xunit;

    public class JabiruMergeTests
    {
        [Fact]
        public void ContractLoadsWithItsOperationsAndFaults()
        {
            ServiceHosting.AssertJabiruContract(typeof(IMergeService), "GetNextMergeItem", 10);
        }

        [Fact]
        public void MergeItemActionCarriesItsRelativeLocation()
        {
            MergeItemAction copy = (MergeItemAction)Serialization.RoundTrip(new DataContractSerializer(typeof(MergeItemAction)), new MergeItemAction { RelativeLocation = "a/b" });

            Assert.Equal("a/b", copy.RelativeLocation);
        }
    }
}
