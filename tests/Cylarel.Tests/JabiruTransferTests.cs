/*
 * Checks the transfer service contract and runs a real call through a hosted test service.
 * TransferService answers DownloadItemMetadata by echoing the request back as settings, and it
 * always faults on DeleteItem. ServiceHosting puts it on a local BasicHttpBinding endpoint and a
 * ChannelManager calls it, so request and reply both cross serialization. A last test round-trips
 * every request type that has a RelativeLocation and reads that property back by reflection.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using Cylarel.Framework.Communication;
    using Cylarel.Jabiru.Services.Common;
    using Cylarel.Jabiru.Transfer;
    using Xunit;

    public class JabiruTransferTests
    {
        /// <summary>
        ///   A test implementation of the transfer service: metadata echoes the request, deletion is always denied.
        /// </summary>
        [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
        public class TransferService : ITransferService
        {
            /// <summary>
            /// Builds the reply from the request alone: one RelativeLocation entry plus each
            /// identification setting under an Identification. prefix.
            /// </summary>
            public SettingsList DownloadItemMetadata(DownloadItemMetadataRequest request)
            {
                SettingsList metadata = new SettingsList();
                metadata.Add("RelativeLocation", request.RelativeLocation);
                // IdentificationSettings must be non-null, since foreach over null throws.
                foreach (Setting setting in request.IdentificationSettings)
                {
                    // The prefix keeps these keys apart from RelativeLocation; two identification
                    // settings with the same key would make Add throw ArgumentException.
                    metadata.Add("Identification." + setting.Key, setting.Value);
                }

                return metadata;
            }

            public void DeleteItem(DeleteItemRequest request)
            {
                // Throws the typed fault so the client gets a FaultException<SecurityFault> whose
                // detail keeps the default message.
                throw new FaultException<SecurityFault>(new SecurityFault(), "denied");
            }

            /// <summary>
            /// The remaining operations are not used by these tests and throw
            /// NotSupportedException.
            /// </summary>
            public RequestUploadResponse RequestItemUpload(ItemUploadRequest request) { throw new NotSupportedException(); }
            public RequestUploadResponse RequestAdapterUpload(AdapterUploadRequest request) { throw new NotSupportedException(); }
            public void UploadSegment(UploadSegmentRequest request) { throw new NotSupportedException(); }
            public void UploadItemMetadata(UploadItemMetadataRequest request) { throw new NotSupportedException(); }
            public RequestItemDownloadResponse RequestItemDownload(ItemDownloadRequest request) { throw new NotSupportedException(); }
            public RequestAdapterDownloadResponse RequestAdapterDownload(Guid dataAdapterId) { throw new NotSupportedException(); }
            public byte[] DownloadSegment(DownloadSegmentRequest request) { throw new NotSupportedException(); }
            public void CommitTransfer(Guid transferId) { throw new NotSupportedException(); }
            public void CancelTransfer(Guid transferId) { throw new NotSupportedException(); }
        }

        [Fact]
        public void ContractLoadsWithItsOperationsAndFaults()
        {
            // Expects 11 operations, with DeleteItem declaring exactly the security and validation
            // faults.
            ServiceHosting.AssertJabiruContract(typeof(ITransferService), "DeleteItem", 11);
        }

        [Fact]
        public void TransferServiceCarriesTheLocationAndSettingsBothWays()
        {
            // The using blocks dispose the channel manager first and then the host.
            using (ServiceHosting host = new ServiceHosting(new TransferService(), typeof(ITransferService)))
            using (ChannelManager<ITransferService> manager = new ChannelManager<ITransferService>(new BasicHttpBinding(), host.Address))
            {
                DownloadItemMetadataRequest request = new DownloadItemMetadataRequest();
                request.RelativeLocation = "docs/readme.txt";
                request.IdentificationSettings = new SettingsList();
                request.IdentificationSettings.Add("Id", "42");

                // The echoed keys show that the settings list crossed serialization in both
                // directions.
                SettingsList metadata = manager.Channel.DownloadItemMetadata(request);

                Assert.Equal("docs/readme.txt", metadata["RelativeLocation"]);
                Assert.Equal("42", metadata["Identification.Id"]);

                // The fault arrives typed because the contract declares SecurityFault on
                // DeleteItem, which the contract test checks.
                FaultException<SecurityFault> fault = Assert.Throws<FaultException<SecurityFault>>(
                    () => manager.Channel.DeleteItem(new DeleteItemRequest { RelativeLocation = "docs/readme.txt" }));
                Assert.Equal(new SecurityFault().Message, fault.Detail.Message);
            }
        }

        [Fact]
        public void RelativeLocationIsADataMemberOfEveryRequestThatHasIt()
        {
            object[] requests =
            {
                new DeleteItemRequest { RelativeLocation = "a/b" },
                new DownloadItemMetadataRequest { RelativeLocation = "a/b" },
                new UploadItemMetadataRequest { RelativeLocation = "a/b" },
                new ItemDownloadRequest { RelativeLocation = "a/b" },
                new ItemUploadRequest { RelativeLocation = "a/b" },
            };

            foreach (object request in requests)
            {
                object copy = Serialization.RoundTrip(new DataContractSerializer(request.GetType()), request);
                // GetProperty looks up RelativeLocation by name on the copy's runtime type; a
                // request type without a public property of that name would fail with a
                // NullReferenceException.
                Assert.Equal("a/b", copy.GetType().GetProperty("RelativeLocation").GetValue(copy, null));
            }
        }
    }
}
