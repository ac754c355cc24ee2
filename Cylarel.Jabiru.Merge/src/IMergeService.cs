namespace Cylarel.Jabiru.Merge
{
	using System;
	using System.ComponentModel;

	using Cylarel.Jabiru.Services.Common;

	/// <summary>
	/// Public service interface for merging items in the underlying data store.
	/// </summary>
	[System.Web.Services.WebServiceBinding(Name = "MergeService", Namespace = "http://www.jabiru.example/Cylarel.Jabiru.Merge/2007/05", ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
	[System.ServiceModel.ServiceContract(Name = "MergeService", Namespace = "http://www.jabiru.example/Cylarel.Jabiru.Merge/2007/05")]
	public interface IMergeService
	{
		/// <summary>
		/// Starts a browser session for the client being synchronised.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>Returns the session id for browsing.</returns>
		[System.Web.Services.WebMethod]
		[System.ServiceModel.OperationContract]
		[System.ServiceModel.FaultContract(typeof(SecurityFault))]
		[System.ServiceModel.FaultContract(typeof(ValidationFault))]
		System.Guid StartSession(StartSessionRequest request);

		/// <summary>
		/// Gets a data set to start the merge process.
		/// </summary>
		/// <returns>A data set containing all the items in the command group.</returns>
		[System.ServiceModel.OperationContract]
		[System.ServiceModel.FaultContract(typeof(SecurityFault))]
		[System.ServiceModel.FaultContract(typeof(ValidationFault))]
		[System.Web.Services.WebMethod]
		BindingList<MergeSet> GetMergeSets(Guid sessionId);

		/// <summary>
		/// Queries the merge set action.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <remarks>
		/// If there are no more items to process, the command action will return as <see cref="MergeSetActions.None"/>
		/// </remarks>
		[System.ServiceModel.OperationContract]
		[System.ServiceModel.FaultContract(typeof(SecurityFault))]
		[System.ServiceModel.FaultContract(typeof(ValidationFault))]
		[System.Web.Services.WebMethod]
		MergeSetActions QueryMergeSetAction(MergeSetRequest request);

		/// <summary>
		/// Queries the merge item action.
		/// </summary>
		/// <param name="request">The request.</param>
		[System.ServiceModel.OperationContract]
		[System.ServiceModel.FaultContract(typeof(SecurityFault))]
		[System.ServiceModel.FaultContract(typeof(ValidationFault))]
		[System.Web.Services.WebMethod]
		TransferActions QueryMergeItemAction(QueryMergeItemActionRequest request);

		/// <summary>
		/// Gets the outstanding item count.
		/// </summary>
		/// <param name="request">The request.</param>
		[System.ServiceModel.OperationContract]
		[System.ServiceModel.FaultContract(typeof(SecurityFault))]
		[System.ServiceModel.FaultContract(typeof(ValidationFault))]
		[System.Web.Services.WebMethod]
		int GetOutstandingItemCount(MergeSetRequest request);

		/// <summary>
		/// Gets the next merge item.
		/// </summary>
		/// <param name="request">The request.</param>
		[System.ServiceModel.OperationContract]
		[System.ServiceModel.FaultContract(typeof(SecurityFault))]
		[System.ServiceModel.FaultContract(typeof(ValidationFault))]
		[System.Web.Services.WebMethod]
		MergeItemAction GetNextMergeItem(MergeSetRequest request);

		/// <summary>
		/// Completes the session.
		/// </summary>
		/// <param name="sessionId">The session id.</param>
		[System.ServiceModel.OperationContract]
		[System.ServiceModel.FaultContract(typeof(SecurityFault))]
		[System.ServiceModel.FaultContract(typeof(ValidationFault))]
		[System.Web.Services.WebMethod]
		void CompleteSession(Guid sessionId);


		/// <summary>
		/// Refreshes the set.
		/// </summary>
		/// <param name="dataSetId">The data set id.</param>
		[System.ServiceModel.OperationContract(IsOneWay = true)]
		[System.Web.Services.WebMethod]
		void RefreshSet(Guid dataSetId);

		/// <summary>
		/// Refreshes the location.
		/// </summary>
		/// <param name="request">The request.</param>
		[System.ServiceModel.OperationContract(IsOneWay = true)]
		[System.Web.Services.WebMethod]
		void RefreshLocation(RefreshLocationRequest request);

		/// <summary>
		/// Refreshes the item.
		/// </summary>
		/// <param name="request">The request.</param>
		[System.ServiceModel.OperationContract(IsOneWay = true)]
		[System.Web.Services.WebMethod]
		void RefreshItem(RefreshItemRequest request);
	}
}
