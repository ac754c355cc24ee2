namespace Cylarel.Jabiru.Services.Common
{
    public enum TransferActions : byte
    {
        /// <summary>
        /// No action is required
        /// </summary>
        NoActionRequired = 0,

        /// <summary>
        /// A local version of the resource does not exist.
        /// </summary>
        DownloadToClient = 1,

        /// <summary>
        /// The local version of the resource is not the same as the server version.
        /// </summary>
        /// <remarks>
        /// <para>In this scenario, there are a couple of things which could be the cause of the client and server versions being different:</para>
        /// <list type="bullet">
        ///     <item>
        ///         <description>Local (or remote) meta-data mismatch (e.g. checksum is different).</description>
        ///     </item>
        /// </list>
        /// </remarks>
        UpdateClientMetadata = 2,

        /// <summary>
        /// The local version of the resource no longer exists on the server.
        /// </summary>
        DeleteFromClient = 3,

        /// <summary>
        /// File required by the remote server.
        /// </summary>
        UploadToServer = 4,

        /// <summary>
        /// The remote version of the resource is not the same as the local 
        /// version.
        /// </summary>
        /// <remarks>
        /// <para>In this scenario, there are a couple of things which could be the cause of the client and server versions being different:</para>
        /// <list type="bullet">
        ///     <item>
        ///         <description>Local (or remote) meta-data mismatch (e.g. checksum is different).</description>
        ///     </item>
        /// </list>
        /// </remarks>
        UpdateServerMetadata = 5, 

        /// <summary>
        /// The remote version of the resource no longer exists on the client.
        /// </summary>
        DeleteFromServer = 6
    }
}
