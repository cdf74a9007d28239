using System.Collections.Generic;
using System.ServiceModel;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ItemParty;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
namespace Evrenia.MMBLL.ItemParty
{
    #region IItemPartyBLL - Interface
    /// <summary>
    /// This is the class by which we will write the business logics for ItemParty.
    /// </summary>
    public interface IItemPartyBLL
    {
        /// <summary>
        /// SaveItemParty
        /// </summary>
        /// <param name="ItemPartyDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract(Name = "SaveItemParty")]
        [FaultContract(typeof(GenericException))]
        int SaveItemParty(ItemPartyDTO ItemPartyDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// GetSelectListItemParty
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetSelectListItemParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// GetItemParty
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetItemParty(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        /// <summary>
        /// GetItemPartyRegister
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetItemPartyRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        
        /// <summary>
        /// GetItemPartyDetails
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetItemPartyDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// Same DTO and the same optional SameTransaction as SaveItemParty, which defaults to null
        /// when a caller omits it. It carries no explicit operation Name, so its contract name
        /// comes from the method name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        int SaveItemPartyFromMMHead(ItemPartyDTO ItemPartyDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// Price Revision List
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>

        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetPriceRevisionList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


        /// <summary>
        /// Paged report. Count is optional and defaults to false.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetMasterListLeadTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


        /// <summary>
        /// Paged register with the same optional Count flag as the other reports in this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetPriceEntryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Get ItemParty From ItemPartyDetail For Dynamic Picklist
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetSelectListItemPartyDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);


        /// <summary>
        /// Paged report with the optional Count flag, declared with the GenericException fault
        /// contract like every operation here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetDiscountPriceReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);



        
        /// <summary>
        /// Same paging and Count arguments as the other price reports in this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetItemPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
                

        /// <summary>
        /// GetPurchasePriceListReport
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="Count"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
         
        [OperationContract]
        [FaultContract(typeof(GenericException))]       
        string GetPurchasePriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);


        /// <summary>
        /// Paged report with the optional Count flag and the GenericException fault contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        string GetHALInventorySavingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Price Entry Delete
        /// </summary>        
        /// <param name="ItemPartyDetailId"></param>
        /// <param name="ItemPartyId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        [FaultContract(typeof(GenericException))]
        bool DeleteItemPartyDetail(int ItemPartyDetailId, int ItemPartyId, LoginDTO LoginDTO);

    }
    #endregion
}
