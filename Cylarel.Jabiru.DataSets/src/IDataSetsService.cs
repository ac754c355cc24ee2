/*
 * Declares one service contract that is published both as a WCF service and as an ASMX web service
 * under the same name and XML namespace. It offers the same five operations for each of three
 * entity kinds: create, get, search, update and remove. Every operation declares ValidationFault
 * and SecurityFault as its faults.
 */
using System;
using System.ComponentModel;
using System.Web.Services;
using System.ServiceModel;
using Cylarel.Jabiru.Services.Common;

namespace Cylarel.Jabiru.DataSets
{
    /// <summary>
    /// Giving both attributes the same explicit Name and Namespace keeps the published contract
    /// independent of the interface's own name. Changing either value changes the wire contract
    /// that existing clients were built against. ConformsTo asks ASMX to keep the binding within
    /// WS-I Basic Profile 1.1.
    /// </summary>
    [ServiceContract(
        Name = "DataSetsService",
        Namespace = "http://schemas.example/Cylarel.Jabiru.DataSets/2007/06")]
    [WebServiceBinding(
        Name = "DataSetsService",
        Namespace = "http://schemas.example/Cylarel.Jabiru.DataSets/2007/06", 
        ConformsTo = WsiProfiles.BasicProfile1_1)]
    public interface IDataSetsService
    {

        #region DataAdapter Methods

        /// <summary>
        /// Declaring both fault types lets WCF clients catch them as typed FaultException&lt;T&gt;
        /// instead of untyped faults. The ASMX stack does not read FaultContract.
        /// </summary>
        [FaultContract(typeof(SecurityFault))]
        [FaultContract(typeof(ValidationFault))]
        [OperationContract]
        [WebMethod]
        DataAdapter CreateDataAdapter(DataAdapterCreateRequest request);


        /// <summary>
        /// Get and Remove take only the Guid identity, while Create, Search and Update each take a
        /// request object specific to the entity kind.
        /// </summary>
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataAdapter GetDataAdapter(Guid id);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        BindingList<DataAdapter> SearchDataAdapters(DataAdapterSearchRequest request);

        
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataAdapter UpdateDataAdapter(DataAdapterUpdateRequest request);


        /// <summary>
        /// This operation is not marked one-way, so WCF still sends a reply for it. A validation or
        /// security fault therefore reaches the caller even though nothing is returned.
        /// </summary>
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        void RemoveDataAdapter(Guid id);


        #endregion


        #region DataLocation Methods

        /// <summary>
        /// Data locations follow the same five-operation pattern and fault declarations as the
        /// adapter operations above.
        /// </summary>
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataLocation CreateDataLocation(DataLocationCreateRequest request);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataLocation GetDataLocation(Guid id);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        BindingList<DataLocation> SearchDataLocations(DataLocationSearchRequest request);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataLocation UpdateDataLocation(DataLocationUpdateRequest request);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        void RemoveDataLocation(Guid id);


        #endregion


        #region DataSet Methods

        /// <summary>
        /// Data sets repeat the same pattern.
        /// </summary>
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataSet CreateDataSet(DataSetCreateRequest request);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataSet GetDataSet(Guid id);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        BindingList<DataSet> SearchDataSets(DataSetSearchRequest request);


        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        DataSet UpdateDataSet(DataSetUpdateRequest request);


        /// <summary>
        /// As with the other Remove operations, only the Guid is sent and nothing is returned on
        /// success.
        /// </summary>
        [FaultContract(typeof(ValidationFault))]
        [FaultContract(typeof(SecurityFault))]
        [OperationContract]
        [WebMethod]
        void RemoveDataSet(Guid id);


        #endregion

    }
}
