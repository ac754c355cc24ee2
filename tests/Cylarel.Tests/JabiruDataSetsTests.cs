/*
 * Checks the data-sets service contract and round-trips its data contracts. A DataAdapter with
 * every asserted field set is written and read back through both the data-contract and XML
 * serializers, and each copy must carry the same values. A search request then makes a
 * data-contract round trip of its own. The round trips go through the Serialization helper, and
 * the contract check goes through ServiceHosting.AssertJabiruContract.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using Cylarel.Jabiru.DataSets;
    using Cylarel.Jabiru.Services.Common;
    using Xunit;

    public class JabiruDataSetsTests
    {
        [Fact]
        public void ContractLoadsWithItsOperationsAndFaults()
        {
            // Expects 15 operations, with CreateDataAdapter declaring exactly the security and
            // validation faults.
            ServiceHosting.AssertJabiruContract(typeof(IDataSetsService), "CreateDataAdapter", 15);
        }

        [Fact]
        public void DataSetsContractsRoundTripThroughBothSerializers()
        {
            DataAdapter adapter = new DataAdapter();
            adapter.Id = Guid.NewGuid();
            adapter.Name = "files";
            adapter.Sha1Checksum = new byte[] { 1, 2, 3 };
            adapter.Settings = new SettingsList();
            adapter.Settings.Add("Root", "/srv/files");
            adapter.Created = new DateTime(2007, 5, 1);
            adapter.CanWrite = true;

            // The data-contract serializer is rooted at DataAdapterUpdateRequest while the value
            // is a DataAdapter, so the cast to DataAdapter passes only if the read-back object
            // keeps its derived type.
            foreach (DataAdapter copy in new[]
            {
                (DataAdapter)Serialization.RoundTrip(new DataContractSerializer(typeof(DataAdapterUpdateRequest)), adapter),
                (DataAdapter)Serialization.RoundTrip(new XmlSerializer(typeof(DataAdapter)), adapter),
            })
            {
                Assert.Equal(adapter.Id, copy.Id);
                Assert.Equal("files", copy.Name);
                Assert.Equal(adapter.Sha1Checksum, copy.Sha1Checksum);
                Assert.True(adapter.Settings.Equals(copy.Settings));
                Assert.Equal(adapter.Created, copy.Created);
                Assert.True(copy.CanWrite);
            }

            DataLocationSearchRequest search = new DataLocationSearchRequest();
            search.PageSize = 20;
            search.SortBy = DataLocationSearchRequestSortBy.Name;
            DataLocationSearchRequest searchCopy = (DataLocationSearchRequest)Serialization.RoundTrip(new DataContractSerializer(typeof(DataLocationSearchRequest)), search);
            Assert.Equal(20, searchCopy.PageSize);
            Assert.Equal(DataLocationSearchRequestSortBy.Name, searchCopy.SortBy);
        }
    }
}
