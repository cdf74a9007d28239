/*
 * Declares data access for item-party records: deleting them, reading and updating them and their
 * details, picklists, and paged price, discount and lead-time reports. The read and update methods
 * accept an optional IGenericLazyLoadingFrameDAL named SameTransaction that is null when omitted.
 * The paged reports follow the FirstNumber/MaxResult/Count pattern.
 */
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Item;
using TalraVia.DTO.ItemParty;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.ItemParty 
{
    public interface IItemPartyDAL
    {
        /// <summary>
        /// Takes only the id, with no LoginDTO.
        /// </summary>
        string DeleteItemParty(int ItemPartyId);

        /// <summary>
        /// SameTransaction defaults to null; passing an existing IGenericLazyLoadingFrameDAL hands
        /// that instance to the implementation.
        /// </summary>
        List<ItemPartyDTO> GetItemParty(CriteriaDTO CriteriaDTO,
            LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null);

        /// <summary>
        /// checkingdate is an int while DocumentDate is a DateTime, so the two are different kinds
        /// of value; Rate, ItemBasicCost and ItemNetCost are passed as doubles.
        /// </summary>
        bool UpdateItemPartyWithDetails(int ItemPartyDetailId, double Rate, double ItemBasicCost, double ItemNetCost, int checkingdate,
            System.DateTime DocumentDate, LoginDTO LoginDTO,
            IGenericLazyLoadingFrameDAL SameTransaction = null);
        List<ItemPartyRegisterDTO> GetItemPartyRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<ItemPartyPicklistDTO> ItemPartyPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        List<ItemPartyDetailDTO> GetItemPartyDetail(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        #region Price Revision List
        List<PriceRevisionListDTO> GetPriceRevisionList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion
        #region PriceEntryRegister
        List<MasterListLeadTimeDTO> GetMasterListLeadTime(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        #endregion
        #region Price Entry Register List
        List<PriceEntryRegisterReportDTO> GetPriceEntryRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        #endregion
        /// <summary>
        /// Returns detail-level picklist rows, a different type from the ItemPartyPicklist rows
        /// above.
        /// </summary>
        List<ItemPartyDetailPicklistDTO> ItemPartyDetailPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        #region PriceListDiscountSettingReport
        List<DiscountPriceListDTO> GetDiscountPriceReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion

        #region ItemPriceListReport
        List<ItemPriceListDTO> GetItemPriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        #endregion

        List<PurchasePriceListReportDTO> GetPurchasePriceListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        List<HALInventoryDTO> GetHALInventorySavingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}
